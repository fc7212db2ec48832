namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Indexes of the tree icons that no TypeId owns (see TypeIdExtensions.GetDefaultImageIndex
    /// for the device ones); they take the places the device icons leave free.
    /// </summary>
    public enum ImageFileIndex
    {
        PowerConfig = 1,
        COM060 = 11,
        NConductor = 17,
        SEO = 18,
        COM35 = 26
    }
}
