/*
 * Holds the test data for a TD device and serves as the root node of a virtual DevExpress tree
 * list. Most work on the data is done by visitor classes. The merge constructor and AcceptVisitor
 * hand this root to a caller's visitor, while XML preparation and the two string outputs each run
 * their own visitor. Delete and UnDelete only switch the IsDeleted flag on results, then raise a
 * tree-changed notification and mark the project dirty. A nested container records the highest OID
 * per order and serial number and converts it to and from a list for XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Members marked XmlIgnore are skipped by the serializer, so only TestDataDevicesPersistence
    /// and MaxOid are written and read back.
    /// </summary>
    [XmlRoot("TestData")]
    public class TestDataRoot: TreeList.IVirtualTreeListData
    {
        [XmlIgnore]
        public List<TdBreakerTests.TestDataDevice> TestDataDevices { get; set; }

        [XmlIgnore]
        public Business.Project Project { get; set; }

        [XmlIgnore]
        public List<TdBreakerTests.TestDataDevice> VisibleTestDataDevices
        {
            get
            {
                // Deleted devices are left out and the newest OID comes first; a new list is built
                // on each read, so changing it does not change TestDataDevices.
                return TestDataDevices.Where(x => !x.IsDeleted).OrderByDescending(x=>x.OID).ToList();
            }
        }

        public List<TdBreakerTests.TestDataDevice> TestDataDevicesPersistence { get; set; }

        public MaxOIDContainer MaxOid {
            get; set;
        }

        [XmlIgnore]
        public TDDevice Parent { get; set; }

        #region additional methods

        /// <summary>
        /// Used by the XML serializer; MaxOid and TestDataDevices stay unset here until
        /// deserialization or other code fills them.
        /// </summary>
        public TestDataRoot() { }

        public TestDataRoot(TDDevice device)
        {
            MaxOid = new MaxOIDContainer();
            TestDataDevices = new List<TdBreakerTests.TestDataDevice>();

            Parent = device;
        }

        /// <summary>
        /// Runs the given visitor once over the new, empty root with the log file and a fresh empty
        /// result list, passing the optional MCCB device through unchanged.
        /// </summary>
        public TestDataRoot(TdBreakerTests.ITestDataVisitor mergeVisitor, TestLogFile testLogFile, TDDevice device, MCCBDevice deviceToBeUsedInPlaceOfUnknownDevices = null)
            : this(device)
        {
            mergeVisitor.VisitTestDataRoot(this, testLogFile, new List<TdBreakerTests.TestDataResult>(), deviceToBeUsedInPlaceOfUnknownDevices);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Testdata im0 can not be null. There is a test!")]
        public void AcceptVisitor(TdBreakerTests.ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataRoot(this, parameters);

            // Only a merge visitor raises the notification, and only when the first parameter is a
            // TestLogFile; the event carries that file's IM0 and the highest OID now stored for
            // it.
            if (visitor is TdBreakerTests.MergeVisitor)
            {
                if (parameters[0] is TestLogFile testLogFile)
                {
                    FireCollectionChangedEvent(new ChangedElementEventArgs(testLogFile.IM0DataOfTD, MaxOid.GetMaxOid(testLogFile.IM0DataOfTD)));
                }
            }

            // Merging and reorganizing change the stored data, so the project is marked dirty;
            // other visitors, such as the string builders, leave the flag alone.
            if (visitor is TdBreakerTests.MergeVisitor || visitor is TdBreakerTests.ReorganizerVisitor)
            {
                SetDirtyFlag();
            }
        }

        public void Delete(List<TdBreakerTests.TestDataResult> itemsToBeDeleted)
        {
            // An empty list raises no event and leaves the dirty flag unchanged; results are only
            // flagged, not removed, so UnDelete can restore them.
            if (itemsToBeDeleted.Count > 0)
            {
                itemsToBeDeleted.ForEach(x => x.IsDeleted = true);
                FireCollectionChangedEvent();
                SetDirtyFlag();
            }
        }

        public void UnDelete(List<TdBreakerTests.TestDataResult> itemsToBeUnDeleted)
        {
            if (itemsToBeUnDeleted.Count > 0)
            {
                itemsToBeUnDeleted.ForEach(x => x.IsDeleted = false);
                FireCollectionChangedEvent();
                SetDirtyFlag();
            }
        }

        /// <summary>
        /// All returns true on an empty sequence, so a root with no devices or no results counts as
        /// all deleted.
        /// </summary>
        public bool AllIsDeleted()
        {
            return TestDataDevices.SelectMany(x => x.TestDataReports)
                .SelectMany(y => y.TestDataResults)
                .All(z => z.IsDeleted);
        }

        public void UpdateDeviceMapping(Project project)
        {
            // A device whose DeviceId is no longer in the project index gets Guid.Empty, which
            // unlinks it but keeps its data; the event is raised even when nothing changed.
            TestDataDevices.ForEach(testDataDevice =>
            {
                if (!project.Index.Items.Contains(ObjectId.FromGuid(testDataDevice.DeviceId)))
                {
                    testDataDevice.DeviceId = Guid.Empty;
                }
            });
            FireCollectionChangedEvent();
        }

        public void FireCollectionChangedEvent(ChangedElementEventArgs changedElement = null)
        {
            //changedElement may be null - if data of a complete device has been removed
            NotificationHandler.Instance.TriggerTestDataTreeChanged(changedElement);
        }

        public void SetDirtyFlag()
        {
            // Without a project there is nothing to mark, so the call does nothing.
            if (Project != null)
            {
                Project.IsDirty = true;
            }
        }

        public void PreparePrinting()
        {

        }
        
        public void PrepareXmlSerialization()
        {
            TdBreakerTests.ITestDataVisitor v = new TdBreakerTests.PrepareXmlSerializationVisitor();
            // Runs with a null parameter list.
            v.VisitTestDataRoot(this, null);
        }

        public void AfterDeserialization()
        {
            TdBreakerTests.ITestDataVisitor v = new TdBreakerTests.FinishXmlDeserializationVisitor();
            v.VisitTestDataRoot(this, null);
        }

        public string DetailedInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            TdBreakerTests.ITestDataVisitor v = new TdBreakerTests.DetailedToStringVisitor();
            v.VisitTestDataRoot(this, stringBuilder);
            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            TdBreakerTests.ITestDataVisitor v = new TdBreakerTests.ToStringVisitor();
            StringBuilder b = new StringBuilder();
            v.VisitTestDataRoot(this, b);
            return b.ToString();
        }
        #endregion

        void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Children are the non-deleted devices in list order, unlike VisibleTestDataDevices,
            // which sorts by OID in descending order.
            info.Children = TestDataDevices.Where(x => !x.IsDeleted).ToList();
        }

        /// <summary>
        /// The root node shows no cell values and ignores edits.
        /// </summary>
        void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
        }

        void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
        }

        [DebuggerDisplay("No of elements = {m_MaxOIDs.Count}")]
        public class MaxOIDContainer
        {
            [XmlIgnore]
            public Dictionary<string, uint> Data
            {
                get
                {
                    return m_MaxOIDs;
                }
            }

            public List<OIDContainerData> MaxOidData { get; set; }

            private readonly Dictionary<string, uint> m_MaxOIDs = new Dictionary<string, uint>();

            public uint GetMaxOid(TestLogFile.IM0 tdim0)
            {
                // The key is the order number joined directly to the serial number, for example
                // "ABC" and "123" give "ABC123".
                return GetMaxOid(tdim0.OrderNumber + tdim0.SerialNumber);
            }

            public void SetMaxOid(TestLogFile.IM0 tdim0, uint maxOid)
            {
                SetMaxOid(tdim0.OrderNumber + tdim0.SerialNumber, maxOid);
            }

            public void SetMaxOid(string orderAndSerialNumber, uint maxOid)
            {
                // The stored value can only rise. With 5 stored, a call with 3 keeps 5 and a call
                // with 7 stores 7. A missing key reads as 0, so a value of 0 is never stored.
                if (GetMaxOid(orderAndSerialNumber) < maxOid)
                {
                    m_MaxOIDs[orderAndSerialNumber] = maxOid;
                }
            }

            private uint GetMaxOid(string orderAndSerialNumber)
            {
                // TryGetValue leaves result at 0 when the key is absent, so unknown devices report
                // 0.
                m_MaxOIDs.TryGetValue(orderAndSerialNumber, out var result);
                return result;
            }

            public void PrepareXmlSerialization()
            {
                // The list is rebuilt from the dictionary on each call, so it matches the current
                // state at save time.
                MaxOidData = new List<OIDContainerData>();
                foreach (var k in m_MaxOIDs)
                {
                    MaxOidData.Add(new OIDContainerData
                    {
                        TdIm0 = k.Key,
                        MaxOid = k.Value
                    });
                }
            }

            public void AfterDeserialization()
            {
                // If no MaxOidData was read, the dictionary keeps its current contents. Otherwise
                // it is replaced, and a key that appears twice keeps the last value.
                if (MaxOidData != null)
                {
                    m_MaxOIDs.Clear();

                    MaxOidData.ForEach(x =>
                    {
                        m_MaxOIDs[x.TdIm0] = x.MaxOid;
                    });
                }
            }

            public class OIDContainerData
            {
                public string TdIm0 { get; set; }

                public uint MaxOid { get; set; }
            }
        }

        /// <summary>
        /// Event data for tree-changed notifications: the device's IM0 and the highest OID recorded
        /// for it.
        /// </summary>
        public class ChangedElementEventArgs : EventArgs
        {
            public TestLogFile.IM0 TdIm0 { get; private set; }
            public uint LastUploadedOid { get; private set; }

            public ChangedElementEventArgs(TestLogFile.IM0 tdIm0, uint lastOid)
            {
                TdIm0 = tdIm0;
                LastUploadedOid = lastOid;
            }
        }
    }
}
