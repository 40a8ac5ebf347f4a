public partial class Bejeweled {
    // 消除时外围的钻石向中心收缩
    void CenterPlay(int i, int j)
    {
        if ((m[i, j] & DiamondCore.SHRINKMENBER) == DiamondCore.SHRINKMENBER)
        {
            ShrinkMember(i, j);
        }
    }
}
