/*
 * Provides a default device runtime whose members return fixed values or throw
 * NotImplementedException, so subclasses override the members they need. The connection flag is
 * the only state it stores, and it changes only through its property. The nested ConnectionStub
 * wraps an IConnectable, reports its connected state and raises the wrapped connection's
 * state-change events as its own.
 */
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.InterfacesPure;
using System;

namespace Siemens.Automation.PMC.Base.Driver
{
    public class DeviceRuntime : IDeviceRuntime, IDisposable
    {
        private bool disposed = false;
        private bool isConnectionActive = false;

        public DeviceRuntime()
        {
        }

        public virtual bool IsConnectionActive
        {
            get { return isConnectionActive; }
            set { isConnectionActive = value; }
        }
        /// <summary>
        /// Connection, Master, CommConfigChanged and ReInitializeFromConfig all throw here, so any
        /// caller of them needs a subclass that overrides them.
        /// </summary>
        public virtual IConnectable Connection
        {
            get { throw new NotImplementedException(); }
        }
        public virtual bool IsSlot1ModulePresent()
        {
            return false;
        }
        /// <summary>
        /// Reports no module by default, matching IsSlot1ModulePresent returning false.
        /// </summary>
        public virtual Slot1ModuleType Slot1ModuleType
        {
            get { return Slot1ModuleType.NotPresent; }
        }
        public virtual IModbusMaster Master
        {
            get { throw new NotImplementedException(); }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes a second Dispose call do nothing. The base holds no resources,
        /// so the disposing branch is empty and overrides add their release steps there.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                }
                disposed = true;
            }
        }
        public virtual bool CommConfigChanged(IDeviceConfig newConfig)
        {
            throw new NotImplementedException();
        }

        public virtual void ReInitializeFromConfig(IDeviceConfig iDeviceConfig)
        {
            throw new NotImplementedException();
        }

        public class ConnectionStub : IConnectable
        {
            IConnectable connection;

            public IConnectable Connection
            {
                set
                {
                    // Detaching from the old connection before the swap stops it from still
                    // forwarding events through this stub.
                    connection.ConnectionStateChangedEvent -= connection_ConnectionStateChangedEvent;
                    connection = value;
                    connection.ConnectionStateChangedEvent += connection_ConnectionStateChangedEvent;
                }
            }

            public ConnectionStub(IConnectable connection)
            {
                this.connection = connection;
                this.connection.ConnectionStateChangedEvent += connection_ConnectionStateChangedEvent;
            }

            void connection_ConnectionStateChangedEvent(object sender, ConnectionStateChangedEventArgs e)
            {
                // With no subscribers the event field is null, and invoking it would throw.
                if (ConnectionStateChangedEvent != null)
                {
                    // Passes on the sender given by the wrapped connection, so handlers do not
                    // receive the stub as sender.
                    ConnectionStateChangedEvent(sender, e);
                }
            }
            public bool IsConnected { get { return connection.IsConnected; } }
            public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent;
        }

    }

}
