namespace Pe
{
    /// <summary>
    /// A product edition (Vha, sh2, wht, HhK, RhW, Mhx, DhG): its name and article number, the licence it runs
    /// under, and which functions (by name or feature) it allows. QvxApp.ActualVersion is the edition in force.
    /// </summary>
    public interface bhM
    {
        string Name { get; }

        string QvArticleNo { get; }

        string WGVS();

        HUC YGVb();

        void bGVO(HUC value);

        bool QGVL(string name);

        bool QGVL(ShN feature);
    }
}
