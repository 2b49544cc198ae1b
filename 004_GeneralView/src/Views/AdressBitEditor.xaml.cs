/*
 * Lets the user view, edit, add and delete AdressBit rows in a grid bound to an observable
 * collection, which is filled from a repository on a UnitOfWork resolved from the Prism container.
 * Saving walks every row, creating those with Id 0 and updating the rest, then commits once and
 * reloads. Deleting removes the selected rows from both the repository and the grid, then commits
 * at once.
 */
using Domin.Concrete;
using Domin.Entities.AppUsed;
using Prism.Ioc;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace GeneralView.Views
{
    /// <summary>
    /// AdressBitEditor.xaml 的交互逻辑
    /// </summary>
    public partial class AdressBitEditor : Window
    {
        readonly UnitOfWork _uw = ContainerLocator.Container.Resolve<UnitOfWork>();

        public ObservableCollection<AdressBit> AdressBits { get; set; }

        public AdressBitEditor()
        {
            InitializeComponent();

            this.DataContext = this;

            AdressBits = new ObservableCollection<AdressBit>();
            dataGrid.ItemsSource = AdressBits;

            LoadData();
        }

        // 加载数据
        private void LoadData()
        {
            AdressBits.Clear();
            foreach (AdressBit bit in _uw.AdressBitRepository.GetAll())
            {
                AdressBits.Add(bit);
            }
        }

        // 保存更改
        private void SaveChanges_Click(object sender, RoutedEventArgs e)
        {
            foreach (AdressBit bit in AdressBits)
            {
                if (bit.Id == 0)
                {
                    // 新增地址位
                    _uw.AdressBitRepository.Create(bit);
                }
                else
                {
                    // 更新地址位
                    _uw.AdressBitRepository.Update(bit);
                }
            }
            _uw.Save();
            // Reloading replaces the grid rows with what the repository now returns, so the grid
            // shows the stored state after the commit.
            LoadData(); // 保存后重新加载数据
        }

        // 删除选定地址位
        private void DeleteSelected_Click(object sender, RoutedEventArgs e)
        {
            // ToList copies the selection first, because removing a row from AdressBits also
            // changes the grid's SelectedItems while the loop runs.
            foreach (AdressBit bit in dataGrid.SelectedItems.OfType<AdressBit>().ToList())
            {
                _uw.AdressBitRepository.Delete(bit.Id);
                AdressBits.Remove(bit);
            }
            _uw.Save();
        }

        private void Refresh_Click(object sender, RoutedEventArgs e) => LoadData();
    }
}
