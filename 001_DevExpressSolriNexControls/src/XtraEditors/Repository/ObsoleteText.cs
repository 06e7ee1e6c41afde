/*
 * Collects fixed guidance messages as internal constant strings in one class with no state or
 * behavior, each naming the member, property or control to use instead of an older one.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Because every member is const, each value is a compile-time constant that can serve as an
	/// attribute argument and is copied into each referencing site when that code compiles, so
	/// editing a message needs those sites rebuilt.
	/// </summary>
	class ObsoleteText {
		internal const string SRObsoleteEditorsRepository = "You should use the 'RepositoryItems' or 'ExternalRepository' property";
		internal const string SRObsoletePropertiesText	= "You should remove the 'Properties.' string from the call!";
		internal const string SRObsoleteComboBox = "You should use the 'ComboBoxEdit' control instead of 'ComboBox'";
		internal const string SRObsoleteProgressBar = "You should use the 'ProgressBarControl' control instead of 'ProgressBar'";
		internal const string SRObsoletePickValue = "You should use the EditValue property";
		internal const string SRObsoletePickImage = "You should use the 'ImageComboBoxEdit' control instead of 'PickImage'";
		internal const string SRObsoletePickImageRepository = "You should use the 'RepositoryItemImageComboBox' control instead of 'RepositoryItemImageComboBox'";
		internal const string SRObsoletePickImageItem = "You should use the 'ImageComboBoxItem' control instead of 'ImageComboBoxItem'";
		internal const string SRObsoleteButtonsBorderStyle = "You should use 'ButtonsStyle' properties";
		/// <summary>
		/// The LookUp group below tells callers which prefix to drop or which member to use, like
		/// the Properties message above.
		/// </summary>
		internal const string SRObsoleteLookUpData = "You should remove the 'LookUpData.' string from the call!";
		internal const string SRObsoleteLookUpKeyValue = "You should remove the 'KeyValue' string from the call!";
		internal const string SRObsoleteLookUpKeyField = "You should use the ValueMember property";
		internal const string SRObsoleteLookUpDisplayField = "You should use the DisplayMember property";
		internal const string SRObsoleteLookUpNullString = "You should use the NullText property";
	}
}
