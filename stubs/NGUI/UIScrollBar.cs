// Stand-in for NGUI: UIScrollBar, a slider that shows and sets a scroll view's position.
public class UIScrollBar : UISlider
{
    public float barSize = 1f;
}
