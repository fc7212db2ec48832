using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Markup;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Siemens.Common.Localization
{    
    /// <summary>
    /// resource extension markup class 
    /// scenario to translate gui labels to current culture
    /// </summary>
    /// <example>
    /// MVVM binding   Content="{Res Key=MyText}"
    /// 
    /// C# code behind                                      \
    /// <Button x:Name="bShowView"                           \
    /// Content="{res:Res Key=Loc_ShowStateView}"            \             
    /// Canvas.Left="24" Canvas.Top="12" Width="243"          \
    /// Height="46" Click="button1_Click" Foreground="White"./ 
    /// </example>
    public class ResExtension : MarkupExtension 
    {
        /// <summary>
        /// element count to calculate cleanup timing
        /// </summary>
        internal static int _cleanupCounter = 0;
        
        /// <summary>
        /// list holds all localization items
        /// that have to be translated according to the
        /// current culture
        /// </summary>
        internal static List<LocalizedElement> Items = new List<LocalizedElement>();

        /// <summary>
        /// static constructor
        /// </summary>
        static ResExtension()
        {
            // A throwaway Button is only used to ask WPF whether this runs inside a designer.
            if (DesignerProperties.GetIsInDesignMode(new Button()))
            {
                // only load resource from L:/ at design time
                LocalizationManager.PathList.Add(@"L:\");
                // At design time resources load once from the fixed folder and no culture event is
                // subscribed.
                LocalizationManager.LoadResources();
            }
            else
                LocalizationManager.OnCultureChanged += new OnCultureChangeDelegate(Manager_OnCultureChanged);
        }

        /// <summary>
        /// this delegats is call if the culture has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Manager_OnCultureChanged(object sender, CultureChangedEventArgs e)
        {
            UpdateResExtensionItems();
        }

        /// <summary>
        /// default constructor
        /// used by UI designer
        /// </summary>
        public ResExtension()
        {
            // Only this constructor sets the flag; the keyed constructor keeps the default false.
            RemoveUnderscores=false;
        }
        
        /// <summary>
        /// constructor to pass a key
        /// </summary>
        /// <param name="key"></param>
        public ResExtension(string key)
        {
            Key = key;
        }
        
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value></value>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        /// <summary>
        /// property for Removing Underscore of Key
        /// in translated SubText to avoid mismatch
        /// between translated result and updated item
        /// </summary>
        public bool RemoveUnderscores { get; set; }
        
        /// <summary>
        /// loop thru all RestextensionItems
        /// </summary>
        internal static void UpdateResExtensionItems()
        {
            // The list is changed while looping, so the index is stepped back after each removal.
            for (int i = 0; i < Items.Count; i++)
            {
                LocalizedElement item = Items[i];
                if (!item.TargetObject.IsAlive)
                {
                    Items.Remove(item);
                    // Without stepping back, the element moved into slot i would be skipped.
                    --i;
                }
                else
                {
                    int countBefore = Items.Count;
                    UpdateResValue(item);
                    if (Items.Count < countBefore)
                        --i;
                }
            }
        }

        /// <summary>
        /// clean up
        /// </summary>
        public static void Cleanup()
        {

            // A copy is iterated so removing from Items does not disturb the loop.
            List<LocalizedElement> itemsCopy = new List<LocalizedElement>(Items);

            int iCount = itemsCopy.Count;
            for (int i = 0; i < iCount; i++ )
            {
                if (!itemsCopy[i].TargetObject.IsAlive)
                    Items.Remove(itemsCopy[i]);
            }
        }

        /// <summary>
        /// update caller resround it depends of its target type
        /// so either update the value of the target object,
        /// or the value of the property. they are assigned by 
        /// the caller, before
        /// </summary>
        /// <param name="item"></param>
        private static void UpdateResValue(LocalizedElement item)
        {
            // Checked again because the target may be collected between the caller's check and
            // this call.
            if (!item.TargetObject.IsAlive)
            {
                Items.Remove(item);
                return;
            }

            DependencyObject target = item.TargetObject.Target as DependencyObject;
            DependencyProperty prop = item.TargetProperty as DependencyProperty;
            // The text is looked up before the target type is known, so every branch writes the
            // same value.
            var text = LocalizationManager.GetString(item.Key);

            if (prop != null)
            {                
                if (target != null) 
                    target.SetValue(prop, text);
                return;
            }
    
            PropertyInfo info = item.TargetProperty as PropertyInfo;
            if (target != null && info != null)
                info.SetValue(target, text, null);
        }

        /// <summary>
        /// Returns the object that is set on the property
        /// this method is called by the markup extension mechanism
        /// one of the most transparet method to invoke the content of an
        /// object that is establied in XAML look at the following
        /// sample of labelling a button
        /// <Button Content="{ResX Key=string}"...
        /// 
        /// if there is built a new gui object that holds 
        /// styles or templates have to updated, the
        /// change event doesn't handle this.
        /// this sample shows the ResourceX markup extension
        /// 
        /// in each of these cases a weak referenece is
        /// stored in an internal collection for late use
        /// e.g. update the content if the culture changes
        /// </summary>        
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget targetProvider
                = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

            // Without a target provider there is nothing to register, so the property gets null.
            if (targetProvider == null)
                return null;

            // Inside templates and styles the target is a shared placeholder; returning the
            // extension itself makes WPF call ProvideValue again on each real element.
            if (targetProvider.TargetObject.GetType().FullName == "System.Windows.SharedDp")
                return this;

            LocalizedElement item = new LocalizedElement()
                                        {
                                            TargetProperty
                                                = targetProvider.TargetProperty,
                                            TargetObject
                                                = new WeakReference(targetProvider.TargetObject),
                                            Key = Key
                                        };
            // Every use is registered so a later culture change can rewrite its text.
            Items.Add(item);
            
            // Dead entries are purged on the 1st, 11th, 21st ... call, so the list stays short
            // without scanning on every call.
            if (_cleanupCounter++ % 10 == 0)
                Cleanup();

            // The first value is read at once, so the element shows text in the current culture
            // before any switch.
            return LocalizationManager.GetString(item.Key);
        }
    }
}
