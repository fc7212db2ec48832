using System;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Generic object for the command manager.
    /// </summary>
    public class GenericCommandParameters
    {
        /// <summary>
        /// Flag to decide whether to execute the command associated with the object.
        /// </summary>
        private bool executeCommand;

        /// <summary>
        /// Flag to decide whether to execute the command for the children of this object.
        /// </summary>
        private bool executeCommandForSubNodes;

        /// <summary>
        /// Flag to decide whehter the Measurement points have to be kept during the delete operation. This property 
        /// is used in the context of the delete of the folder.
        /// </summary>
        private bool keepMeasuringPointsDuringDelete;

        /// <summary>
        /// Navigation object.
        /// </summary>
        private Object navigationObject;

        /// <summary>
        /// The element holding reference to the navigation object.
        /// </summary>
        private ConfigurableElement usedByElement;

        /// <summary>
        /// Stores the state of the command. 
        /// </summary>
        CommandManagerImpl.CommandStateInBulkOperation state; 

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="executeCommand">Flag to decide whether to execute the command or not</param>
        /// <param name="executeCommandForSubNodes">Flag to decide whether to execute the command for sub nodes or not</param>
        /// <param name="keepMeasuringPointsDuringDelete">Flag to keep measuring points during delete operation</param>
        /// <param name="navigationObject">Navigation object</param>
        /// <param name="usedByElement">Element which is using the navigation object</param>
        public GenericCommandParameters( bool executeCommand, 
            bool executeCommandForSubNodes,
            bool keepMeasuringPointsDuringDelete,
            Object navigationObject,
            ConfigurableElement usedByElement )
            : this( executeCommand, executeCommandForSubNodes, keepMeasuringPointsDuringDelete, navigationObject, usedByElement,
            CommandManagerImpl.CommandStateInBulkOperation.Default )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="executeCommand">Flag to decide whether to execute the command or not</param>
        /// <param name="executeCommandForSubNodes">Flag to decide whether to execute the command for sub nodes or not</param>
        /// <param name="keepMeasuringPointsDuringDelete">Flag to keep measuring points during delete operation</param>
        /// <param name="navigationObject">Navigation object</param>
        /// <param name="usedByElement">Element which is using the navigation object</param>
        /// <param name="state">Command execution state</param>
        public GenericCommandParameters( bool executeCommand,
            bool executeCommandForSubNodes,
            bool keepMeasuringPointsDuringDelete,
            Object navigationObject,
            ConfigurableElement usedByElement ,
            CommandManagerImpl.CommandStateInBulkOperation state)
        {
            // Everything but UsedByElement is fixed here. The shorter constructor passes the
            // Default bulk-operation state.
            this.executeCommand = executeCommand;
            this.executeCommandForSubNodes = executeCommandForSubNodes;
            this.keepMeasuringPointsDuringDelete = keepMeasuringPointsDuringDelete;
            this.navigationObject = navigationObject;
            this.usedByElement = usedByElement;
            this.state = state;
        }

        public bool ExecuteCommand
        {
            get
            {
                return executeCommand;
            }
        }

        public bool ExecuteCommandForSubNodes
        {
            get
            {
                return executeCommandForSubNodes;
            }
        }

        /// <summary>
        /// This flag applies only to folder deletion; when it is set, the measuring points under
        /// the folder are kept.
        /// </summary>
        public bool KeepMeasuringPointsDuringDelete
        {
            get
            {
                return keepMeasuringPointsDuringDelete;
            }
        }

        public Object NavigationObject
        {
            get
            {
                return navigationObject;
            }
        }

        ///<summary>
        ///Sets and retrieves the UsedByElement
        ///</summary>
        public ConfigurableElement UsedByElement
        {
            get
            {
                return usedByElement;
            }
            // The only writable member, so the element using the navigation object can be changed
            // while the command flags stay fixed.
            set
            {
                usedByElement = value;
            }
        }

        /// <summary>
        /// Gets the command execution state.
        /// </summary>
        public CommandManagerImpl.CommandStateInBulkOperation State
        {
            get
            {
                return state;
            }
        }
    }
}
