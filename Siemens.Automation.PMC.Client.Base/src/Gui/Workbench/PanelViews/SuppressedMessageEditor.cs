/*
 * Property-grid editors and converters for two message properties. SuppressedMessageEditor opens a
 * modal dialog for a Message and returns the dialog's list, which SuppressedMessageConverter shows
 * as a localized yes/no depending on whether the list has items. MessageCategoryEditor lists the
 * project's configured message categories in a drop-down and returns the chosen category's ID.
 * MessageCategoryConverter shows the current category name, read from the entity itself. The code
 * that needs the edited object takes it from context.Instance, which must be a PropertyTable or an
 * array whose first element is one; with several objects selected, only the first is used.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.Collections;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Message = Siemens.Automation.PMC.Base.DOM.Common.Entities.Message;

using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class SuppressedMessageEditor : UITypeEditor
    {
        /// <summary>
        /// Fetched again from the provider on every EditValue call before it is used.
        /// </summary>
        private IWindowsFormsEditorService editorService = null;

        /// <summary>
        /// A non-null context yields Modal, so the grid offers an ellipsis button that leads to
        /// EditValue; without a context the base style applies.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            else
            {
                return base.GetEditStyle(context);
            }
        }

        /// <summary>
        /// Returns the value unchanged unless context, provider and editor service are all present,
        /// the entity is a Message and the dialog ends with OK.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object lRet = value;

            if ((context != null) && (provider != null))
            {
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {
                    ConfigurableElement entity = null;
                    // A multi-selection arrives as object[]; only its first PropertyTable supplies
                    // the entity, so the dialog edits that one entity.
                    if (context.Instance is object[])
                    {
                        PropertyTable singleProptable = (PropertyTable)((object[])context.Instance)[0];

                        entity = singleProptable.Entity;
                    }
                    else
                    {
                        entity = ((PropertyTable)context.Instance).Entity;
                    }

                    // For any entity that is not a Message, no dialog is shown and the original
                    // value is returned.
                    Message msg = entity as Message;

                    if (msg != null)
                    {
                        // The using block disposes the dialog after ShowDialog returns, so the
                        // result list must be read inside it.
                        using (SuppressedMsg dlg = new SuppressedMsg(msg))
                        if (editorService.ShowDialog(dlg) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The original value is returned when the dialog is cancelled.
                            lRet = dlg.SuppressedMsgList;
                        }
                    }
                }
            }
            return lRet;
        }
    }

    public class SuppressedMessageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // False for every source type, so no text converts back into the list; the value
            // changes only through SuppressedMessageEditor.
            return false;
        }

        /// <summary>
        /// A list with 2 messages shows the localized text for true, and an empty list shows the
        /// text for false. Anything else, null included, goes to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            object returnVal = null;

            if (value is List<Message>)
            {
                List<Message> list = (List<Message>)value;

                if (list.Count > 0)
                {
                    returnVal = PropertyDictionary.getLocalizedValue(typeof(Boolean), true);
                }
                else
                {
                    returnVal = PropertyDictionary.getLocalizedValue(typeof(Boolean), false);
                }
            }
            else
            {
                returnVal = base.ConvertTo(context, culture, value, destinationType);
            }
            return returnVal;
        }
    }

    public class MessageCategoryEditor : UITypeEditor
    {
        /// <summary>
        /// Kept as a field so that cbo_SelectedValueChanged can close the drop-down that EditValue
        /// opened.
        /// </summary>
        private IWindowsFormsEditorService editorService = null;

        /// <summary>
        /// DropDown gives the grid an arrow button that opens the list built in EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {          
                if (context != null)
                {
                    return UITypeEditorEditStyle.DropDown;
                }
                else
                {
                    return base.GetEditStyle(context);
                }       
        }

        /// <summary>
        /// Wraps each configured category of the entity's project, shows the wrappers in a ListBox
        /// and blocks in DropDownControl until the drop-down closes. The entity must be non-null,
        /// because its Project is read without a check. On a pick, the category's ID rather than
        /// the category object is returned, so the property holds an integer key.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {                   
                object lRet = null;

                if ((context != null) && (provider != null))
                {
                    editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                    if (editorService != null)
                    {
                        ConfigurableElement entity = null;
                        if (context.Instance is object[])
                        {
                            PropertyTable singleProptable = (PropertyTable)((object[])context.Instance)[0];
                            entity = singleProptable.Entity;
                        }
                        else
                        {
                            entity = ((PropertyTable)context.Instance).Entity;
                        }

                        Siemens.Automation.PMC.Base.DOM.Framework.Messages.MessageCategories cat = entity.Project.MessageCategories;
                        Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.MessageCategory> list = cat.ConfiguredMessageCategories;

                        ArrayList ItemList = new ArrayList(list.Count);

                        foreach (MessageCategory msgCat in list.Values)
                        {
                            MessageCategoryWrapper wrapper = new MessageCategoryWrapper(msgCat);
                            ItemList.Add(wrapper);
                        }

                        {
                            ListBox cbo = new ListBox();

                            cbo.Items.AddRange(ItemList.ToArray());
                            // Closing on a selection change lets one click both choose and
                            // confirm; without it, the list stays open until the user clicks
                            // elsewhere.
                            cbo.SelectedValueChanged += new EventHandler(this.cbo_SelectedValueChanged);
                            editorService.DropDownControl(cbo);                         

                            {
                                // SelectedItem must be read before Dispose; it is null when the
                                // drop-down closed without a selection.
                                MessageCategoryWrapper wrapper = (MessageCategoryWrapper)cbo.SelectedItem;
                                cbo.Dispose();
                                if (wrapper != null)
                                {
                                    lRet = wrapper.MessageCategory;
                                }
                            }
                        }
                    }
                }

                // The incoming value is returned when nothing was selected.
                if (lRet != null)
                {
                    return ((ConfigurableElement)lRet).ID;
                }

                return value;         
        }

        private void cbo_SelectedValueChanged(Object sender, EventArgs e) 
        {
            if (editorService != null)
            {
                editorService.CloseDropDown();
            }        
        }

        private class MessageCategoryWrapper
        {
            public MessageCategory MessageCategory;

            public MessageCategoryWrapper(MessageCategory msgCategory)
            {
                MessageCategory = msgCategory;
            }

            /// <summary>
            /// Supplies the ListBox text: the name, or the ID when the name is null, so an unnamed
            /// category with ID 5 shows as 5. An empty, non-null name gives an empty entry.
            /// </summary>
            public override string ToString()            
            {
                string result = null;

                if (((ConfigurableElement)MessageCategory).Name == null)
                {
                    result = MessageCategory.ID.ToString();
                }
                else
                {
                    result = MessageCategory.Name;
                }

                return result;
            }
        }
    }

    public class MessageCategoryConverter : TypeConverter
    {
        /// <summary>
        /// False for every source type, so the category cannot be typed as text; only the drop-down
        /// editor sets it.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        /// <summary>
        /// For a Message entity, value is ignored and the category name is read from the entity;
        /// the result is the empty string when there is no category. context must be non-null,
        /// since Instance is read without a check. Entities that are not Messages fall back to the
        /// base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            object result = string.Empty;

            ConfigurableElement entity = null;
            if (context.Instance is object[])
            {
                PropertyTable singleProptable = (PropertyTable)((object[])context.Instance)[0];
                entity = singleProptable.Entity;
            }
            else
            {
                entity = ((PropertyTable)context.Instance).Entity;
            }

            if (entity != null && entity is Message)
            {
                MessageCategory category = ((Message)entity).MessageCategory;                    
              
                if (category != null)
                {
                    result = category.Name;
                }
            }
            else
            {
                result = base.ConvertTo(context, culture, value, destinationType);
            }
            return result;            
        }       
    }
}
