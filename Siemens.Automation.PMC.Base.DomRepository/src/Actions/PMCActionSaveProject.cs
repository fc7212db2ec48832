/*
 * Defines the DOM-partner action that saves project content by serialising it. ExecuteImpl fills
 * in creation metadata only when Created still holds the default DateTime, stamps LastSaved in UTC
 * on every save, and appends a .sip extension when Location has none. It then serialises through
 * the m_Serialser set by CreateSerialiser and finally hands the content to Handler as receiver.
 */
using Siemens.Automation.PMC.Base.Serialisation;
using Siemens.Automation.PMC.Base.Serialisation.Actions;
using System;
using System.IO;

namespace Siemens.Automation.PMC.Base.DomRepository.Actions
{

  #region PMCActionSaveProject

  [Serializable()]
  public class PMCActionSaveProject : PMCSaveLoadAction
  {
    public PMCActionSaveProject(IPMCContentHandler handler, IPMCContent content)
      : base(handler, content)
    {
    }

    protected IPMCIdentification IdentifyImpl()
    {
      IPMCIdentification _retVal = PMCSerialisationFactory.GetIdentification();
      _retVal.Partner = PMCEnumerations.PMCSerialisationPartner.DOM;
      _retVal.Name = "Saving a project";
      return _retVal;
    }

    #region Private Methods

    protected override void CreateSerialiser()
    {
      m_Serialser = PMCDomFactory.GetSerialiser(m_SerialiserType, Content);
    }

    protected override void CreatePropagator()
    {
    }

    protected override void ExecuteImpl()
    {
      base.ExecuteImpl();

      // A Created value equal to default(DateTime) marks content never saved before, so creator
      // and creation time are set once here and kept on later saves.
      if (Content.Header.Created == new DateTime(1, 1, 1))
      {
        // Records the creator as "domain/user", taken from the current Windows identity.
        Content.Header.CreatedBy = System.Environment.UserDomainName + "/" + System.Environment.UserName;
        Content.Header.Created = DateTime.UtcNow;

        // An existing project id is kept; a new one is created only when the id is Guid.Empty.
        if (Content.Header.ProjectId == Guid.Empty)
        {
          Content.Header.CreateProjectId();
        }
      }

      Content.Header.LastSaved = System.DateTime.UtcNow;

      string _filePath = Content.Location;
      // Only an extensionless path gets the suffix, and Location is updated to match: "proj"
      // becomes "proj.sip", while "proj.xml" stays unchanged.
      if (Path.GetExtension(_filePath) == string.Empty)
      {
        _filePath += ".sip";
        Content.Location = _filePath;
      }

      m_Serialser.ExecSerialise();

      // Handler is notified only after serialisation, so it sees the updated header and final
      // path.
      HandleContentAsReceiver(Handler);
    }
    #endregion

  }
  #endregion

}
