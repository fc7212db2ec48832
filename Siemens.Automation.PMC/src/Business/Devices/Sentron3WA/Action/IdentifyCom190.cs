/*
 * Seven identify actions, one each for COM role A, COM role B and I/O modules 0 to 4, make the
 * addressed component blink on the device. Each class has the same shape and differs only in the
 * DeviceCommandFactory method it calls. Start and stop each build a request from the one-value
 * block 2069, and both send an identical request. In quiet mode Execute sends start, waits 500 ms
 * and sends stop. Otherwise it gives both methods to SetBlinkingBox as callbacks and the dialog
 * decides when they run. The constructors set DisableProgressBar and DisableConfirmation, so the
 * base action does not drive a progress bar or ask for confirmation.
 */
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    #region Classs

    /// <summary>
    /// Identify action for COM role A; its requests come from
    /// DeviceCommandFactory.IdentifyComRoleA.
    /// </summary>
    internal class IdentifyComRoleA : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyComRoleA(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            // The results of both sends are ignored here, so a failed blink in quiet mode leaves
            // no error in Status.
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                // Device.Handle is passed so the dialog opens for this device; the bool results go
                // back to the dialog.
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            // The factory returns a pair: Item1 is the address and Item2 is the command, and they
            // are passed to SendToDevice in that order.
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyComRoleA(Device, block);
            return SendToDevice(c.Item1, c.Item2);
         }

        public bool StopBlinking()
        {
            // Builds exactly the same request as StartBlinking and returns SendToDevice's result.
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyComRoleA(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for COM role B; its requests come from
    /// DeviceCommandFactory.IdentifyComRoleB, and everything else matches role A.
    /// </summary>
    internal class IdentifyComRoleB : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyComRoleB(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                // Start, a 500 ms pause and stop run on the calling thread, which is blocked for
                // that half second.
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            // The block value 2069 is the same in all seven classes; only the factory method
            // selects the component.
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyComRoleB(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyComRoleB(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for I/O module 0, built by DeviceCommandFactory.IdentifyIoModule0.
    /// </summary>
    internal class IdentifyIoModule0 : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyIoModule0(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        /// <summary>
        /// The true or false from SendToDevice is what SetBlinkingBox receives when it calls this
        /// method.
        /// </summary>
        public bool StartBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule0(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule0(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for I/O module 1, built by DeviceCommandFactory.IdentifyIoModule1.
    /// </summary>
    internal class IdentifyIoModule1 : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyIoModule1(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        /// <summary>
        /// A new block array and a new request are built on every call.
        /// </summary>
        public bool StartBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule1(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule1(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for I/O module 2, built by DeviceCommandFactory.IdentifyIoModule2.
    /// </summary>
    internal class IdentifyIoModule2 : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyIoModule2(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule2(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        /// <summary>
        /// The stop request is identical to the start request for this module.
        /// </summary>
        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule2(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for I/O module 3, built by DeviceCommandFactory.IdentifyIoModule3.
    /// </summary>
    internal class IdentifyIoModule3 : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyIoModule3(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule3(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule3(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    /// <summary>
    /// Identify action for I/O module 4, built by DeviceCommandFactory.IdentifyIoModule4.
    /// </summary>
    internal class IdentifyIoModule4 : Sentron3WADeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        public IdentifyIoModule4(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule4(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        /// <summary>
        /// As in the other classes, stopping sends the same factory request as starting.
        /// </summary>
        public bool StopBlinking()
        {
            ushort[] block = { 2069 };
            var c = DeviceCommandFactory.IdentifyIoModule4(Device, block);
            return SendToDevice(c.Item1, c.Item2);
        }

        #endregion
    }

    #endregion
}
