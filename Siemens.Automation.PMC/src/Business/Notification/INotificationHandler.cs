namespace Siemens.Automation.PMC.Business.Notification
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
    using Siemens.Automation.PMC.Controls.Navigation;
    using System;
    using Siemens.Automation.PMC.Business.Commands;

    /// <summary>
    /// Central hub for project lifecycle, item and test data notifications; disposing it ends event
    /// delivery.
    /// </summary>
    public interface INotificationHandler : IDisposable, IServiceProvider
    {
        /// <summary>
        /// Is raised after a new project has been opened.
        /// </summary>
        event EventHandler<ProjectOpenEventArgs> AfterProjectOpen;

        /// <summary>
        /// Is raised before the project is closed.
        /// </summary>
        event EventHandler<ProjectCloseEventArgs> BeforeProjectClose;

        /// <summary>
        /// Is raised after the project has been closed.
        /// </summary>
        event EventHandler<ProjectCloseEventArgs> AfterProjectClose;

        /// <summary>
        /// Is raised if the project or some part of the project is changed.
        /// </summary>
        event EventHandler<ProjectModifiedEventArgs> ProjectModified;

        /// <summary>
        /// Is raised after a new item has been created.
        /// </summary>
        event EventHandler<CreateItemEventArgs> AfterCreateItem;

        /// <summary>
        /// Is raised after an item has been deleted.
        /// </summary>
        event EventHandler<DeleteItemEventArgs> AfterDeleteItem;

        /// <summary>
        /// Is raised after the name of an item has been changed.
        /// </summary>
        event EventHandler<ItemNameChangedEventArgs> AfterItemNameChanged;

        /// <summary>
        /// Raised when the test data tree changes; 3WA breaker tests use the separate event below
        /// because their argument type differs.
        /// </summary>
        event EventHandler<Siemens.Automation.PMC.Controls.Cockpits.TestDataRoot.ChangedElementEventArgs> TestDataTreeChanged;

        event EventHandler<Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataRoot.ChangedElementEventArgs> TestDataTreeChangedFor3WA;
        
        /// <summary>
        /// Triggers an event which indicates, that a new project has been opened.
        /// </summary>
        /// <param name="e">The event arguments indicating, which project has been opened.</param>
        void TriggerAfterProjectOpen(ProjectOpenEventArgs e);

        /// <summary>
        /// Triggers an event which indicates, that the project is closed.
        /// </summary>
        /// <param name="e">The event arguments indicating, which project should be closed.</param>
        void TriggerBeforeProjectClose(ProjectCloseEventArgs e);

        /// <summary>
        /// Triggers an event which indicates, that the project hat been closed.
        /// </summary>
        /// <param name="e">The event arguments indicating, which project has been closed.</param>
        void TriggerAfterProjectClose(ProjectCloseEventArgs e);

        /// <summary>
        /// Triggers an event which indicates, that a new item has been created.
        /// </summary>
        /// <param name="e">The event arguments indicating, which item has been created.</param>
        void TriggerAfterCreateItem(CreateItemEventArgs e);

        /// <summary>
        /// Triggers an event which indicates, that an item has been deleted.
        /// </summary>
        /// <param name="e">The event arguments indicating, which navigation item has been deleted.</param>
        void TriggerAfterDeleteItem(DeleteItemEventArgs e);

        /// <summary>
        /// Triggers an event which indicates, that the name of an item has been changed.
        /// </summary>
        /// <param name="e">The event arguments indicating the state change for the navigation item.</param>
        void TriggerAfterItemNameChanged(ItemNameChangedEventArgs e);

        /// <summary>
        /// Each trigger raises the matching event above with the given arguments.
        /// </summary>
        void TriggerTestDataTreeChanged(Siemens.Automation.PMC.Controls.Cockpits.TestDataRoot.ChangedElementEventArgs e);
        void TriggerTestDataTreeChangedFor3WA(Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataRoot.ChangedElementEventArgs e);

        /// <summary>
        /// Registers an action run after the interval under the given id; info adds a description
        /// for the delay.
        /// </summary>
        IDelayDo RegisterDelay(string id, int interval, string info, System.Action onFinished);

        /// <summary>
        /// Same as RegisterDelay but without descriptive info.
        /// </summary>
        IDelayDo RegisterDelayDo(string id, int interval, System.Action onFinished);

        /// <summary>
        /// Starts collecting notifications; dispose the returned object to end recording.
        /// </summary>
        IDisposable StartRecording();
    }
}
