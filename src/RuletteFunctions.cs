/*
 * Builds a separate copy of a DataGridView. It keeps the add and delete settings, cloned columns,
 * and each data row's header, cell values and cell background colours; other cell styles are not
 * copied.
 */
using System.Windows.Forms;

namespace Rulette
{
    public static class RuletteFunctions
    {
        /// <summary>
        /// Новая таблица с теми же настройками, колонками, строками, значениями и цветами ячеек.
        /// </summary>
        public static DataGridView CloneDataGridView(DataGridView dgv)
        {
            var copy = new DataGridView()
            {
                AllowUserToAddRows = dgv.AllowUserToAddRows,
                AllowUserToDeleteRows = dgv.AllowUserToDeleteRows,
            };
            foreach (DataGridViewColumn column in dgv.Columns)
                copy.Columns.Add(column.Clone() as DataGridViewColumn);

            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Skips the placeholder row meant for user input; the copy makes its own when
                // AllowUserToAddRows is set.
                if (row.IsNewRow) continue;
                DataGridViewRow newRow = copy.Rows[copy.Rows.Add()];
                newRow.HeaderCell.Value = row.HeaderCell.Value;
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // The indexes line up because the copy got the same columns in the same order.
                    newRow.Cells[i].Value = row.Cells[i].Value;
                    newRow.Cells[i].Style.BackColor = row.Cells[i].Style.BackColor;
                }
            }
            return copy;
        }
    }
}
