namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Schnittstelle für den Filter, der Funktionsobjekte findet.
	/// </summary>
	public interface IConfigurableElementFilter
	{
		/// <summary>
		/// Prüft, ob das übergebene Configurable Element vom Filter akzeptiert wird.
		/// </summary>
		/// <param name="configurableElement">Eingabeelement.</param>
		/// <returns>true, falls das Element gültig ist, ansonsten false.</returns>
		bool IsMatch (ConfigurableElement configurableElement);
	}
}
