/*
 * Defines the DOM-partner action that loads project content by deserialising it. CreateSerialiser
 * gets a serialiser from PMCDomFactory for m_SerialiserType and Content, and ExecuteImpl depends
 * on m_Serialser already being set by that call. ExecuteImpl runs the base step, hands the content
 * to Handler as sender, and then deserialises.
 */
using Siemens.Automation.PMC.Base.Serialisation;
using Siemens.Automation.PMC.Base.Serialisation.Actions;
using System;

namespace Siemens.Automation.PMC.Base.DomRepository.Actions
{

  #region PMCActionLoadProject

  [Serializable()]
  public class PMCActionLoadProject : PMCSaveLoadAction
  {
    public PMCActionLoadProject(IPMCContentHandler handler, IPMCContent content)
      : base(handler, content)
    {
    }

    /// <summary>
    /// Builds an identification that names the DOM as the serialisation partner, labelled for
    /// loading.
    /// </summary>
    protected IPMCIdentification IdentifyImpl()
    {
      IPMCIdentification _retVal = PMCSerialisationFactory.GetIdentification();
      _retVal.Partner = PMCEnumerations.PMCSerialisationPartner.DOM;
      _retVal.Name = "Loading a project";
      return _retVal;
    }

    #region Private Methods

    protected override void CreateSerialiser()
    {
      m_Serialser = PMCDomFactory.GetSerialiser(m_SerialiserType, Content);
    }

    /// <summary>
    /// Left empty, so this action creates no propagator.
    /// </summary>
    protected override void CreatePropagator()
    {
    }

    protected override void ExecuteImpl()
    {
      base.ExecuteImpl();
      HandleContentAsSender(Handler);
      // Deserialisation runs after the handover to Handler, the reverse of the save action, which
      // serialises before notifying.
      m_Serialser.ExecDeserialise();
    }

    #endregion

  }
  #endregion

}
