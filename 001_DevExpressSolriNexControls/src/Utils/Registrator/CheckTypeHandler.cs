using System;

namespace DevExpress.SolriNex.Controls.Utils.Registrator {
	/// <summary>
	/// Called by RegistratorHelper for each type of a user assembly that passes its base-type test.
	/// </summary>
	public delegate void CheckTypeHandler(Type type);
}
