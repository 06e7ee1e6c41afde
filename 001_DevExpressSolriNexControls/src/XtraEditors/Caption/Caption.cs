// ComboBoxEdit and ComboBoxViewInfo import this namespace and calls nothing from it; declaring it is enough.
namespace DevExpress.SolriNex.Controls.XtraEditors.Caption {
}
