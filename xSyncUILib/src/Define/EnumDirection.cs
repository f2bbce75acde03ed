namespace Dorlaren.xSyncUILib.Define
{
    /// <summary>
    /// Direction values, with None for no direction.
    /// </summary>
    public enum EnumDirection
    {
        None,   //!< 方向無し
        Up,     //!< 上方向
        Down,   //!< 下方向
        Left,   //!< 左方向
        Right   //!< 右方向
    }
}
