/*
 * Exception holding the edit value's type and the value member's type that did not match; its
 * message comes from the active localizer, not from the caller.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	using System;

	public class InvalidLookUpEditValueTypeException : Exception {
		private Type editValueType;
		private Type valueMemberType;
		public InvalidLookUpEditValueTypeException(Type editValueType, Type valueMemberType) : base(Localizer.Active.GetLocalizedString(StringId.LookUpInvalidEditValueType)) {
			this.editValueType = editValueType;
			this.valueMemberType = valueMemberType;
		}
		public Type EditValueType { get { return editValueType; } }
		public Type ValueMemberType { get { return valueMemberType; } }
	}
}
