using System;

namespace Siemens.Automation.PMC.Controls
{
	/// <summary>
	/// Contains event data provided for the OnIconSelection event.
	/// </summary>
	public class OnIconSelectionEventArgs : EventArgs
	{
		/// <summary>
		/// ImageIndex is settable so OnIconSelection handlers can choose a different icon. The
		/// painter reads the value back after raising the event, and -1 means no icon.
		/// </summary>
		private int imageIndex;
		private object imageList;
		/// <summary>
		/// Initializes new instance of the OnIconSelectionEventArgs.
		/// </summary>
		/// <param name="iconCollection">An object representing the collection of images.</param>		
		/// <param name="iconIndex">An integer value representing the image index in the collection.</param>		
		public OnIconSelectionEventArgs(object iconCollection, int iconIndex)
		{
			this.imageList = iconCollection;
			this.imageIndex = iconIndex;
		}
		/// <summary>
		/// Gets or sets the image index in the collection.
		/// </summary>
		/// <value>An integer value specifying the image index.</value>
		public virtual int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; }
		}
		/// <summary>
		/// Gets the collection of images.
		/// </summary>
		/// <value>An object representing the collection of images.</value>
		public virtual object ImageList { get { return imageList; } }
	}
}
