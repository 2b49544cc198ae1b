namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Pc1800 solar charger: the part diagram and the live readings.
    /// </summary>
    public partial class Pc1800View : ModsViewBase
    {
        public Pc1800View()
        {
            InitializeComponent();
        }
    }
}
