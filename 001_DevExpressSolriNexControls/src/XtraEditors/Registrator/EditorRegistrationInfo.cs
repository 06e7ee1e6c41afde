/*
 * Maps an editor type name to the three types an editor is made of and builds instances of them by
 * reflection. EditorRegistrationInfo fills a name-keyed table with the built-in editors when it is
 * constructed. The shared Default instance is created once, when the type is first used. Callers
 * look an entry up by name and then call its Create methods.
 */
using System;
using System.Collections;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Registrator {
	/// <summary>
	/// What an editor is made of: its repository item, view info and painter types.
	/// </summary>
	public class EditorClassInfo {
		string name;
		Type repositoryItemType, viewInfoType, painterType;
		public EditorClassInfo(string name, Type repositoryItemType, Type viewInfoType, Type painterType) {
			this.name = name;
			this.repositoryItemType = repositoryItemType;
			this.viewInfoType = viewInfoType;
			this.painterType = painterType;
		}
		public string Name { get { return name; } }
		public RepositoryItem CreateRepositoryItem() { return (RepositoryItem)Activator.CreateInstance(repositoryItemType); }
		/// <summary>
		/// The view info type needs a public constructor that takes the item, and the painter type
		/// a public parameterless one; Activator throws otherwise. A type that does not derive from
		/// the cast target fails at the cast.
		/// </summary>
		public BaseEditViewInfo CreateViewInfo(RepositoryItem item) { return (BaseEditViewInfo)Activator.CreateInstance(viewInfoType, new object[] { item }); }
		public BaseControlPainter CreatePainter() { return (BaseControlPainter)Activator.CreateInstance(painterType); }
	}
	/// <summary>
	/// The editors by EditorTypeName.
	/// </summary>
	public class EditorRegistrationInfo {
		static EditorRegistrationInfo defaultInfo = new EditorRegistrationInfo();
		Hashtable editors;
		public EditorRegistrationInfo() {
			editors = new Hashtable();
			// Several editors reuse ButtonEditPainter or another editor's view info. Each name
			// must match what that editor's EditorTypeName returns, as RadioGroup's does.
			Register(new EditorClassInfo("TextEdit", typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), typeof(TextEditPainter)));
			Register(new EditorClassInfo("CheckEdit", typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), typeof(CheckEditPainter)));
			Register(new EditorClassInfo("PictureEdit", typeof(RepositoryItemPictureEdit), typeof(PictureEditViewInfo), typeof(PictureEditPainter)));
			Register(new EditorClassInfo("ProgressBarControl", typeof(RepositoryItemProgressBar), typeof(ProgressBarViewInfo), typeof(ProgressBarPainter)));
			Register(new EditorClassInfo("ButtonEdit", typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("CalcEdit", typeof(RepositoryItemCalcEdit), typeof(CalcEditViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("ImageEdit", typeof(RepositoryItemImageEdit), typeof(ImageEditViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("ComboBoxEdit", typeof(RepositoryItemComboBox), typeof(ComboBoxViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("ImageComboBoxEdit", typeof(RepositoryItemImageComboBox), typeof(ImageComboBoxEditViewInfo), typeof(ImageComboBoxEditPainter)));
			Register(new EditorClassInfo("RadioGroup", typeof(RepositoryItemRadioGroup), typeof(RadioGroupViewInfo), typeof(RadioGroupPainter)));
			Register(new EditorClassInfo("TimeEdit", typeof(RepositoryItemTimeEdit), typeof(ButtonEditViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("DateEdit", typeof(RepositoryItemDateEdit), typeof(PopupBaseEditViewInfo), typeof(ButtonEditPainter)));
			Register(new EditorClassInfo("LookUpEdit", typeof(RepositoryItemLookUpEdit), typeof(LookUpEditViewInfo), typeof(ButtonEditPainter)));
		}
		public static EditorRegistrationInfo Default { get { return defaultInfo; } }
		/// <summary>
		/// Entries are keyed by Name, so registering a name already present replaces the earlier
		/// entry, including a built-in one.
		/// </summary>
		public void Register(EditorClassInfo info) { editors[info.Name] = info; }
		/// <summary>
		/// An unknown name gives null, because Hashtable's indexer returns null for a missing key.
		/// Names compare case-sensitively.
		/// </summary>
		public EditorClassInfo this[string name] { get { return (EditorClassInfo)editors[name]; } }
	}
}
