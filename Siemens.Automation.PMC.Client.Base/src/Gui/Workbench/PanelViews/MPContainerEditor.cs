using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Summary description for GenericCategoryEdit.
    /// </summary>
    public class MPContainerEditor : UITypeEditor
    {
        /// <summary>
        /// gets the edit style
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>the edit style of this property item</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {               
            // Without a context the default edit style applies, and a property grid shows no
            // button for the modal editor.
            if (context != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return base.GetEditStyle(context); 
        }
        
        /// <summary>
        /// display the editor
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="provider">Service Provider</param>
        /// <param name="value">value of the property</param>
        /// <returns>the new value of the property</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {          
            // make sure we have the parameters
            if (context != null && provider != null)
            {
                // prohibit to show the editor for multiple selected devices
                if (!(context.Instance is object[]))
                {
                    // The service is null when the editor is hosted outside a property grid; in
                    // that case the value is handed to the base editor and returned unchanged.
                    IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                    if (edSvc != null )
                    {
                        // create the window
                        MPContainerForm cgeForm = new MPContainerForm();

                        // get the table (the accessor)
                        PropertyTable table = (PropertyTable)context.Instance;

                        // get the MpContainer
                        MeasuringPoint mpContainer = (MeasuringPoint)table.Entity;

                        // get the dialog from the container
                        IConfigurationControl[] c = mpContainer.GetConfigurationControlList();

                        // set readonly
                        c[0].ReadOnly = context.PropertyDescriptor.IsReadOnly;

                        // load it into the window
                        cgeForm.PropertyData = c[0].Control;
                     
                        // set the title
                        cgeForm.Text += " " + mpContainer.Name;

                        // show the window
                        using (cgeForm)
                        if (edSvc.ShowDialog(cgeForm) == System.Windows.Forms.DialogResult.OK)
                        {                            
                            // When the dialog closes with OK an empty string is returned as the
                            // new property value, and the changes themselves live in the
                            // configuration control of the measuring point.
                            return "";
                        }                        
                    }   
                }
                else
                {
                    // multiple selection is not supported by this editor
                    ExceptionService.Show(Siemens.Automation.PMC.Properties.Resources.msgNoMultiSelectionSupported);                            
                }
            }

            // return the value as is
            return base.EditValue(context, provider, value);
        }
    }
}
