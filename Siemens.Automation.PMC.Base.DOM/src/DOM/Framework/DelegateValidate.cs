namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Prüfmethode für Objekte
	/// </summary>
	/// <param name="entity">Objekt, das überprüft werden soll</param>
	/// <returns>true, falls das Objekt gültig ist, ansonsten false</returns>
	public delegate bool DelegateValidate(object entity);
}
