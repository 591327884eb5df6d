/*
 * Defines a top bar with back and home buttons that forwards both clicks to the listener handed
 * over in Active. Activation and deactivation only toggle the object and store that listener.
 */
using Utility;

namespace OutGame.UI
{
    public class BackButtonTopBarUI : TopBarUI
    {
        private BackButtonTopbarEvenetListener listener_ = null;
        public BackButtonTopbarEvenetListener listener
        {
            get { return listener_; }
        }

        public override TopBarFlags Type
        {
            get { return TopBarFlags.BackButton; }
        }

        public override void Init()
        {
            SetActive(false);
        }

        public override void UnInit()
        {

        }

        public override void Active(TopbarEventListener listener)
        {
            SetActive(true);

            // The cast yields null for any listener of another type.
            listener_ = listener as BackButtonTopbarEvenetListener;
        }

        public override void Deactive()
        {
            SetActive(false);
        }

        public override void MoveFrame()
        {
            
        }

        public override void Refresh()
        {
            
        }

        /// <summary>
        /// The bar must first have been activated with a BackButtonTopbarEvenetListener, since
        /// listener is used without a null check.
        /// </summary>
        public void OnBackClick()
        {
            listener.OnBack();
        }

        public void OnHomeClick()
        {
            listener.OnHome();
        }
    }
}
