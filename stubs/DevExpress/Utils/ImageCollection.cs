// Stands in for DevExpress.Utils.ImageCollection (DevExpress WinForms suite): a component holding a list of images.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList m_List = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container.Add(this); }
        public ImageList.ImageCollection Images => m_List.Images;
        public ImageCollectionStreamer ImageStream { get; set; }
        public Size ImageSize { get => m_List.ImageSize; set => m_List.ImageSize = value; }
        public Color TransparentColor { get => m_List.TransparentColor; set => m_List.TransparentColor = value; }
        public void AddImage(Image image) => m_List.Images.Add(image);
        public void AddImage(Image image, string key) => m_List.Images.Add(key, image);
        public void BeginInit() { }
        public void EndInit() { }
        public static implicit operator ImageList(ImageCollection c) => c?.m_List;
    }
}
