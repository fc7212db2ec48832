/*
 * Serves as the task root element: it reports a localized, read-only name and owns a default
 * PrintablePageSettings object. It subscribes to that object's PropertyChanged in the constructor
 * and again in OnLoad. Any settings change then marks this element modified and is forwarded to
 * this element's own listeners. Project references are handed down to the settings object, and
 * cloning, UpdateFrom and renaming throw NotSupportedException.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    [Serializable()]
    public class TaskRootElement : ConfigurableElement, IPrintablePageSettingsProvider
    {
        #region Constructors
        /// <summary>
        /// The base constructor only trims the empty name, so the Name setter's checks never run
        /// here.
        /// </summary>
        public TaskRootElement():base("","")
        {
            defaultPrintablePageSettings.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>( OnPrintablePageSettingsPropertyChanged );
        }
        #endregion

        /// <summary>
        /// Calls to PMCClone fail with NotSupportedException, so code that clones
        /// ConfigurableElement instances must not include this one.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        #region Methods

        public override void UpdateFrom( ConfigurableElement updateFrom )
        {
            throw new NotSupportedException();
        }

        public override void OnLoad( ProjectBase prj )
        {
            base.OnLoad( prj );
            defaultPrintablePageSettings.OnLoad( prj );
            // Attaches the handler after loading, so that settings changes made after OnLoad still
            // reach OnPrintablePageSettingsPropertyChanged.
            defaultPrintablePageSettings.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>( OnPrintablePageSettingsPropertyChanged );
        }
        #endregion

        #region General Info

        private static ResourceText typeName = new ResourceText( "TaskRootElementTypeName" );

        public override String Name
        {
            // The stored name field is ignored, so ToString shows the text for the current
            // ProjectFactory culture.
            get { return typeName.GetText( ProjectFactory.Instance( null ).ActualCultureInfo ); }
            set { throw new NotSupportedException(); }
            }


        public override ResourceText TypeName
        {
            get { return typeName; }
            }
        #endregion

        #region Printing

        /// <summary>
        /// The settings object is exposed unchanged by both PrintablePageSettings and
        /// PrintablePageSettingsForEditing.
        /// </summary>
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private PrintablePageSettings defaultPrintablePageSettings = new PrintablePageSettings( "DefaultPrintablePageSettings", "DefaultPrintablePageSettings" );

        public PrintablePageSettings PrintablePageSettings
        {
            get { return defaultPrintablePageSettings; }
            }
        #endregion

        #region IPrintablePageSettingsProvider Members

        public PrintablePageSettings PrintablePageSettingsForEditing
        {
            get { return defaultPrintablePageSettings; }
        }

        #endregion

        #region internal handling

        /// <summary>
        /// update the project base reference within the printablepagesettings member
        /// </summary>
        /// <param name="prj"></param>
        internal override void UpdateProjectRef( ProjectBase prj )
        {
            // The base call switches the project and draws a new ID only when prj is non-null and
            // differs from the current project; the settings object is then given the same prj.
            base.UpdateProjectRef( prj );
            defaultPrintablePageSettings.UpdateProjectRef( prj );
            return;
        }
        #endregion

        /// <summary>
        /// recieves notification about a change within the defaultPrintablePageSettings member
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintablePageSettingsPropertyChanged( Object sender, Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs e )
        {
            // Setting Modified first runs CheckRules, increments Version and sets Dirty. Listeners
            // then see the updated state, with the settings object kept as the sender.
            Modified = true;
            FirePropertyChangeEvent( sender, e );
        }

    }
}
