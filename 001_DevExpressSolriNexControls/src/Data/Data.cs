// ComboBoxEdit imports this namespace and calls nothing from it; declaring it is enough.
namespace DevExpress.SolriNex.Controls.Data {
}
