// Types DOMPure shares with the DOM generation (013) that 013 does not build yet: this file joins the build with them.
global using ResourceText = Siemens.Automation.PMC.Base.DOM.Framework.ResourceText;
global using CommandBase = Siemens.Automation.PMC.Base.DOM.Framework.CommandBase;
global using IDGenerator = Siemens.Automation.PMC.Base.DOM.Framework.IDGenerator;
