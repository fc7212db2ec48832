// Types DOMPure shares with the DOM generation (013, Siemens.Automation.PMC.Base): built once there.
global using CloneBehaviour = Siemens.Automation.PMC.Base.DOM.Framework.CloneBehaviourAttribute;
global using CloneBehaviourEnum = Siemens.Automation.PMC.Base.DOM.Framework.CloneBehaviourEnum;
global using MakesTheObjectDirty = Siemens.Automation.PMC.Base.DOM.Framework.MakesTheObjectDirtyAttribute;
global using ShouldFireProperyChanged = Siemens.Automation.PMC.Base.DOM.Framework.ShouldFireProperyChanged;
global using ObjectLibraryElement = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.ObjectLibraryElement;
global using SystemMessageElement = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.SystemMessageElement;
