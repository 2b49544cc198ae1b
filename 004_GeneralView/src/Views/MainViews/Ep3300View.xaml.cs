namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of an Ep3300 device: the part diagram and the live readings.
    /// </summary>
    public partial class Ep3300View : ModsViewBase
    {
        public Ep3300View()
        {
            InitializeComponent();
        }
    }
}
