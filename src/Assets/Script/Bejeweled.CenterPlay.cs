public partial class Bejeweled {
    // 消除时外围的钻石向中心收缩；BOSS关刷新灰尘
    void CenterPlay(int i, int j)
    {
        // The two checks are independent: a shrinking cell in boss mode gets both calls.
        if ((m[i, j] & DiamondCore.SHRINKMENBER) == DiamondCore.SHRINKMENBER)
        {
            ShrinkMember(i, j);
        }
        if (isBossMode)
        {
            BossLevel(i, j);
        }
    }
}
