// Stands in for DevExpress.Utils.ImageCollection (DevExpress WinForms suite): a component holding a list of images.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollectionImages
    {
        private readonly ImageList m_List;
        internal ImageCollectionImages(ImageList list) { m_List = list; }
        public int Count => m_List.Images.Count;
        public Image this[int index] => index >= 0 && index < Count ? m_List.Images[index] : null;
        public Image this[string key] => m_List.Images[key];
        public void Add(Image image) => m_List.Images.Add(image);
        public void Add(Image image, string key) => m_List.Images.Add(key, image);
        public void Clear() => m_List.Images.Clear();
        // Keys named by the designer for images its resources did not bring are skipped.
        public void SetKeyName(int index, string name) { if (index >= 0 && index < Count) m_List.Images.SetKeyName(index, name); }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList m_List = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        public ImageCollection() { Images = new ImageCollectionImages(m_List); }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        public ImageCollectionImages Images { get; }
        public ImageCollectionStreamer ImageStream { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public static implicit operator ImageList(ImageCollection c) => c?.m_List;
    }
}
