// Types DOMPure shares with the DOM generation (013, Siemens.Automation.PMC.Base): built once there.
global using CloneBehaviour = Siemens.Automation.PMC.Base.DOM.Framework.CloneBehaviourAttribute;
global using CloneBehaviourEnum = Siemens.Automation.PMC.Base.DOM.Framework.CloneBehaviourEnum;
global using MakesTheObjectDirty = Siemens.Automation.PMC.Base.DOM.Framework.MakesTheObjectDirtyAttribute;
global using ShouldFireProperyChanged = Siemens.Automation.PMC.Base.DOM.Framework.ShouldFireProperyChanged;
global using ObjectLibraryElement = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.ObjectLibraryElement;
global using SystemMessageElement = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.SystemMessageElement;
global using PropertyAccessor = Siemens.Automation.PMC.Base.DOM.Framework.PropertyAccessor;
global using PersistenceSectionHandler = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.PersistenceSectionHandler;
global using ImageListSectionHandler = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.ImageListSectionHandler;
global using ImageElement = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.ImageElement;
global using LocalizationSectionHandler = Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.LocalizationSectionHandler;
