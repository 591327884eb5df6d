namespace Common
{
}

//--------------------------------------------//
public interface AvatarTableData
{
}
