/*
 * A read-only grid whose rows are bound to its own list of leads.
 */
using Entity.Model;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin.Shared
{
    /// <summary>
    /// The results grid: shows its Datas.
    /// </summary>
    public class ResultGrid : DataGridView
    {
        public BindingList<Lead> Datas { get; } = new BindingList<Lead>();

        public ResultGrid()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Because the grid is bound to a BindingList, a lead added to or removed from Datas
            // shows in the grid at once.
            DataSource = Datas;
        }
    }
}
