/*
 * Defines named index constants for display resolution and DPI queries.
 */
namespace QualaTo.xSyncClassroom.Common.Utility.Native
{
    public enum DeviceCap
    {
        LOGPIXELSX = 88,    //ディスプレイのX(横)方向の解像度(dpi)
        LOGPIXELSY = 90,    //ディスプレイのY(縦)方向の解像度(dpi)
        DESKTOPVERTRES = 117,   //ディスプレイの縦解像度
        DESKTOPHORZRES = 118,   //ディスプレイの横解像度
    }
}
