using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Windows.Forms;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class ProjectionElement : ConfigurableElement
    {
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ProjectionElementTypeName");

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        int imageIndex = 0;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        Image image = null;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        Type typeOfConfigurableElement;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        DriverInfo di;

        #region Properties & constructor
        /// <summary>
        /// gets information about itself.
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }


        /// <summary>
        /// Projection element creates itself out of the ConfigurableElement
        /// and during this copies name, description and ID. The reference wasn't kept, because
        /// sometimes Projectionelements have to validate against locked configurable elements
        /// but have to exist in parallel.
        /// </summary>
        /// <param name="configElement"></param>
        public ProjectionElement(ConfigurableElement configElement) :
            base(configElement.Name, configElement.Description)
        {
            // The ID, image index and type are copied instead of keeping a reference, so the
            // projection stays valid while the source element is locked.
            ID = configElement.ID;
            imageIndex = configElement.ImageIndex;
            typeOfConfigurableElement = configElement.GetType();

            Device d = configElement as Device;

            // Devices with driver info draw their image from the driver at read time; everything
            // else keeps a snapshot of the image.
            if (d != null && 
                d.DriverInfo!=null)
            {
                di = new DriverInfo(d.DriverInfo);
            }
            else
            {
                image = configElement.Image;
            }
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="from">from</param>
        public ProjectionElement(ProjectionElement from)
            : base(from)
        {
            ID = from.ID;
            imageIndex = from.imageIndex;
            typeOfConfigurableElement = from.typeOfConfigurableElement;
            // Copies the stored field, so a driver-backed source keeps a null image and its di.
            image = from.image;

            if (from.di != null)
            {
                di = new DriverInfo(from.di);
            }
        }
        #endregion

        /// <summary>
        /// returns a cloned copy of this object.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new ProjectionElement(this);
        }
        /// <summary>
        /// Updates the this instance with the given object.
        /// </summary>
        /// <param name="updateFrom">this instance is updated form this object</param>
        /// <exception cref="System.NotSupportedException">Method is not supported for this class.</exception>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Projections are snapshots and cannot be refreshed from another element.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// Determines whether this instance does stand for the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// 	<c>true</c> if this instance does stand for the specified type; otherwise, <c>false</c>.
        /// </returns>
        public override bool DoesStandFor(Type type)
        {
            if (type == typeOfConfigurableElement)
            {
                return true;
            }

            // Also matches base types, so a projection of a PLC stands for Device as well.
            if (typeOfConfigurableElement.IsSubclassOf(type))
            {
                return true;
            }

            return false;
        }
       
        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <value>The index of the image.</value>
        public override int ImageIndex
        {
            get
            {
                return imageIndex;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public override Image Image
        {
            get
            {
                if (di != null)
                {
                    // Requires a driver registered for di in DeviceDriverFactory; the image is
                    // fetched again on every read.
                    return DeviceDriverFactory.Instance[di].GetImage(di);
                }
                return image;
            }
        }
       

        /// <summary>
        /// Determines whether the specified <see cref="ConfigurableElement"/> is equal to the current <see cref="ProjectionElement"/>.
        /// </summary>
        /// /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="ProjectionElement" />.</param>
        /// <returns>true if the specified <see cref="Object"/> is equal to the current <see cref="ProjectionElement"/>; otherwise, false.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            ProjectionElement other= obj as ProjectionElement;
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (this.ID != other.ID) return false;
            if (this.imageIndex != other.imageIndex) return false;
            // Images and types are compared by reference, so equal-looking images from different
            // loads count as different.
            if (!object.ReferenceEquals(this.image, other.image)) return false;
            if (!object.ReferenceEquals(this.typeOfConfigurableElement, other.typeOfConfigurableElement)) return false;
            if (this.di != null && other.di == null) return false;
            if (this.di == null && other.di != null) return false;
            if (this.di!=null && other.di!=null)
            {
                if (!this.di.Equals(other.di)) return false;
            }

            // Base call at the bottom
            return base.PMCEquals(obj);
        }
    }
}
