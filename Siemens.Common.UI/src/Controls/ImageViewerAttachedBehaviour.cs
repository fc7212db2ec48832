using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    ///   An attached behaviour which supports Image element to show gif or typical images with
    ///   animation "auto", "user" or zooming "interactive" controlled by the user's mouse.
    /// </summary>
    public static class ImageViewerAttachedBehaviour
    {
        #region Fields

        /// <summary>
        ///   Identifies the ImageHandlingMode dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageHandlingModeProperty =
            DependencyProperty.RegisterAttached("ImageHandlingMode", typeof(ImageHandlingMode),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(ImageHandlingMode.None, ImageBehaviorChanged));

        /// <summary>
        ///   Identifies the ImagePaths dependency property.
        /// </summary>
        public static readonly DependencyProperty ImagePathsProperty =
            DependencyProperty.RegisterAttached("ImagePaths", typeof(IList<string>),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(null, ImageBehaviorChanged));

        /// <summary>
        ///   Identifies the GIFImageSource dependency property.
        /// </summary>
        public static readonly DependencyProperty GIFImageSourceProperty =
            DependencyProperty.RegisterAttached("GIFImageSource", typeof(ImageSource),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(null, ImageBehaviorChanged));

        /// <summary>
        ///   Identifies the AnimationDuration dependency property. The number of milli seconds per frame.
        /// </summary>
        public static readonly DependencyProperty AnimationDurationProperty =
            DependencyProperty.RegisterAttached("AnimationDuration", typeof(int),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(150, ImageBehaviorChanged));

        /// <summary>
        ///   Identifies the ScaleFactor dependency property.
        /// </summary>
        public static readonly DependencyProperty ScaleFactorProperty =
            DependencyProperty.RegisterAttached("ScaleFactor", typeof(double),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(1.0,
                        ScaleTransformPropertiesChanged));

        /// <summary>
        ///   Identifies the TranslateFactorX dependency property.
        /// </summary>
        public static readonly DependencyProperty TranslateFactorXProperty =
            DependencyProperty.RegisterAttached("TranslateFactorX", typeof(double),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(0.0,
                        TranslateTransformPropertiesChanged, CoerceTranslateFactorX));

        /// <summary>
        ///   Identifies the TranslateFactorY dependency property.
        /// </summary>
        public static readonly DependencyProperty TranslateFactorYProperty =
            DependencyProperty.RegisterAttached("TranslateFactorY", typeof(double),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(0.0,
                        TranslateTransformPropertiesChanged, CoerceTranslateFactorY));

        /// <summary>
        ///   Identifies the ArrowIconVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowIconVisibilityProperty =
            DependencyProperty.RegisterAttached("ArrowIconVisibility", typeof(Visibility),
                typeof(ImageViewerAttachedBehaviour), new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        ///   Identifies the CurrentImageIndex dependency property.
        /// </summary>
        private static readonly DependencyProperty CurrentImageIndexProperty =
            DependencyProperty.RegisterAttached("CurrentImageIndex", typeof(int),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(Int32.MinValue, CurrentImageIndexChanged));

        /// <summary>
        ///   Identifies the MouseDownPosition dependency property.
        /// </summary>
        private static readonly DependencyProperty MouseDownPositionProperty =
            DependencyProperty.RegisterAttached("MouseDownPosition", typeof(Point),
                typeof(ImageViewerAttachedBehaviour),
                    new UIPropertyMetadata(new Point(Double.NaN, Double.NaN)));

        /// <summary>
        ///   Identifies the MouseDownImageIndex dependency property.
        /// </summary>
        private static readonly DependencyProperty MouseDownImageIndexProperty =
            DependencyProperty.RegisterAttached("MouseDownImageIndex", typeof(int),
                typeof(ImageViewerAttachedBehaviour), new UIPropertyMetadata(Int32.MinValue));

        /// <summary>
        ///   Identifies the MouseDownTranslateFactor dependency property.
        /// </summary>
        private static readonly DependencyProperty MouseDownTranslateFactorProperty =
            DependencyProperty.RegisterAttached("MouseDownTranslateFactor", typeof(Point),
                typeof(ImageViewerAttachedBehaviour), new UIPropertyMetadata(default(Point)));

        #endregion
        #region Properties

        #region ImageHandlingMode

        /// <summary>
        ///   Gets the value of the ImageHandlingMode property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>ModeType.</returns>
        public static ImageHandlingMode GetImageHandlingMode(DependencyObject dependencyObject)
        {
            return (ImageHandlingMode)dependencyObject.GetValue(ImageHandlingModeProperty);
        }

        /// <summary>
        ///   Sets the value of the ImageHandlingMode property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Mode for the Image element handling.</param>
        public static void SetImageHandlingMode(DependencyObject dependencyObject, ImageHandlingMode value)
        {
            dependencyObject.SetValue(ImageHandlingModeProperty, value);
        }

        #endregion
        #region ImagePaths

        /// <summary>
        ///   Gets the value of the ImagePaths property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>List of string.</returns>
        public static IList<string> GetImagePaths(DependencyObject dependencyObject)
        {
            return (IList<string>)dependencyObject.GetValue(ImagePathsProperty);
        }

        /// <summary>
        ///   Sets the value of the ImagePaths property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">List of image paths.</param>
        public static void SetImagePaths(DependencyObject dependencyObject, IList<string> value)
        {
            dependencyObject.SetValue(ImagePathsProperty, value);
        }

        #endregion
        #region GIFImageSource

        /// <summary>
        ///   Gets the value of the GIFImageSource property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>ImageSource.</returns>
        public static ImageSource GetGIFImageSource(DependencyObject dependencyObject)
        {
            return (ImageSource)dependencyObject.GetValue(GIFImageSourceProperty);
        }

        /// <summary>
        ///   Sets the value of the GIFImageSource property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Image source of a GIF image.</param>
        public static void SetGIFImageSource(DependencyObject dependencyObject, ImageSource value)
        {
            dependencyObject.SetValue(GIFImageSourceProperty, value);
        }

        #endregion
        #region AnimationDuration

        /// <summary>
        ///   Gets the value of the AnimationDuration property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Value used to compute the animation duration.</returns>
        public static int GetAnimationDuration(DependencyObject dependencyObject)
        {
            return (int)dependencyObject.GetValue(AnimationDurationProperty);
        }

        /// <summary>
        ///   Sets the value of the AnimationDuration property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Value used to compute the animation duration.</param>
        public static void SetAnimationDuration(DependencyObject dependencyObject, int value)
        {
            dependencyObject.SetValue(AnimationDurationProperty, value);
        }

        #endregion
        #region ScaleFactor

        /// <summary>
        ///   Gets the value of the ScaleFactor property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Scale factor.</returns>
        public static double GetScaleFactor(DependencyObject dependencyObject)
        {
            return (double)dependencyObject.GetValue(ScaleFactorProperty);
        }

        /// <summary>
        ///   Sets the value of the ScaleFactor property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Scale factor</param>
        public static void SetScaleFactor(DependencyObject dependencyObject, double value)
        {
            dependencyObject.SetValue(ScaleFactorProperty, value);
        }

        #endregion
        #region TranslateFactorX

        /// <summary>
        ///   Gets the value of the TranslateFactorX property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Translate factor in x direction.</returns>
        public static double GetTranslateFactorX(DependencyObject dependencyObject)
        {
            return (double)dependencyObject.GetValue(TranslateFactorXProperty);
        }

        /// <summary>
        ///   Sets the value of the TranslateFactorX property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Translate factor in x direction</param>
        public static void SetTranslateFactorX(DependencyObject dependencyObject, double value)
        {
            dependencyObject.SetValue(TranslateFactorXProperty, value);
        }

        #endregion
        #region TranslateFactorY

        /// <summary>
        ///   Gets the value of the TranslateFactorY property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Translate factor in y direction.</returns>
        public static double GetTranslateFactorY(DependencyObject dependencyObject)
        {
            return (double)dependencyObject.GetValue(TranslateFactorYProperty);
        }

        /// <summary>
        ///   Sets the value of the TranslateFactorY property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Translate factor in y direction</param>
        public static void SetTranslateFactorY(DependencyObject dependencyObject, double value)
        {
            dependencyObject.SetValue(TranslateFactorYProperty, value);
        }

        #endregion
        #region ArrowIconVisibility

        public static Visibility GetArrowIconVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(ArrowIconVisibilityProperty);
        }

        public static void SetArrowIconVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(ArrowIconVisibilityProperty, value);
        }

        #endregion
        #region CurrentImageIndex

        /// <summary>
        ///   Gets the value of the CurrentImageIndex property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Index of the image in the list which is going to be shown.</returns>
        private static int GetCurrentImageIndex(DependencyObject dependencyObject)
        {
            return (int)dependencyObject.GetValue(CurrentImageIndexProperty);
        }

        /// <summary>
        ///   Sets the value of the CurrentImageIndex property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Index of the image in the list which shall be shown.</param>
        private static void SetCurrentImageIndex(DependencyObject dependencyObject, int value)
        {
            dependencyObject.SetValue(CurrentImageIndexProperty, value);
        }

        #endregion
        #region MouseDownPosition

        /// <summary>
        ///   Gets the value of the MouseDownPosition property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Point of mouse location.</returns>
        private static Point GetMouseDownPosition(DependencyObject dependencyObject)
        {
            return (Point)dependencyObject.GetValue(MouseDownPositionProperty);
        }

        /// <summary>
        ///   Sets the value of the MouseDownPosition property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Mouse location point.</param>
        private static void SetMouseDownPosition(DependencyObject dependencyObject, Point value)
        {
            dependencyObject.SetValue(MouseDownPositionProperty, value);
        }

        #endregion
        #region MouseDownImageIndex

        /// <summary>
        ///   Gets the value of the MouseDownImageIndex property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Index of the image in the list which shall be shown.</returns>
        private static int GetMouseDownImageIndex(DependencyObject dependencyObject)
        {
            return (int)dependencyObject.GetValue(MouseDownImageIndexProperty);
        }

        /// <summary>
        ///   Sets the value of the MouseDownImageIndex property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Index of the image in the list which shall be shown.</param>
        private static void SetMouseDownImageIndex(DependencyObject dependencyObject, int value)
        {
            dependencyObject.SetValue(MouseDownImageIndexProperty, value);
        }

        #endregion
        #region MouseDownTranslateFactor

        /// <summary>
        ///   Gets the value of the MouseDownTranslateFactor property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <returns>Value of translate factor.</returns>
        private static Point GetMouseDownTranslateFactor(DependencyObject dependencyObject)
        {
            return (Point)dependencyObject.GetValue(MouseDownTranslateFactorProperty);
        }

        /// <summary>
        ///   Sets the value of the MouseDownTranslateFactor property.
        /// </summary>
        /// <param name="dependencyObject">Property source.</param>
        /// <param name="value">Translate factor at the time the mouse button was pressed.</param>
        private static void SetMouseDownTranslateFactor(DependencyObject dependencyObject, Point value)
        {
            dependencyObject.SetValue(MouseDownTranslateFactorProperty, value);
        }

        #endregion
        #endregion
        #region Behaviors

        /// <summary>
        ///   Main method binding methods to events.
        /// </summary>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void ImageBehaviorChanged
            (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Any DependencyObject can carry these properties, but only an Image gets behaviour;
            // for anything else the reset and the switch are both skipped.
            var image = dependencyObject as Image;
            // Every property change first tears down handlers, animation and transforms, so
            // switching mode or source never leaves handlers subscribed twice or an old animation
            // running.
            ImageViewerAttachedBehaviour.ResetBehavior(image);

            if (image != null)
            {
                // Assigning handler for the attached property changed event
                switch (ImageViewerAttachedBehaviour.GetImageHandlingMode(image))
                {
                    // Frames come from the GIF decoder when one is present; the path list is used
                    // only when there is no decoded GIF, so a GIF takes priority when both are
                    // set.
                    case ImageHandlingMode.AutoAnimated:
                        {
                            // Calculate total duration
                            int frameCount = Int32.MinValue;

                            var imagePaths = ImageViewerAttachedBehaviour.GetImagePaths(image);
                            var gifFrame = ImageViewerAttachedBehaviour.GetGIFImageSource(image) as BitmapFrame;

                            // This is a gif!
                            if (gifFrame != null && gifFrame.Decoder != null)
                            {
                                // The decoder yields every frame of a multi-frame GIF, while the
                                // BitmapFrame itself is only the first one.
                                frameCount = gifFrame.Decoder.Frames.Count;
                            }
                            // This is a typical image paths list.
                            else if (imagePaths != null && imagePaths.Count > 0)
                            {
                                frameCount = imagePaths.Count;
                            }

                            // Setup the animation buecause our images source is greater than 1
                            if (frameCount > 1)
                            {
                                // Animates the private index from 0 to frameCount - 1 and lets
                                // CurrentImageIndexChanged swap the Source. With the default of
                                // 150 ms per frame and 10 frames, one loop lasts 1500 ms.
                                var animation = new Int32Animation(0, frameCount - 1,
                                    new Duration(TimeSpan.FromMilliseconds(ImageViewerAttachedBehaviour.GetAnimationDuration
                                        (image) * frameCount))){
                                            RepeatBehavior = RepeatBehavior.Forever};

                                // SnapshotAndReplace drops the animation ResetBehavior already
                                // cleared and starts this one from the snapshot value.
                                image.BeginAnimation(ImageViewerAttachedBehaviour.CurrentImageIndexProperty,
                                    animation, HandoffBehavior.SnapshotAndReplace);
                            }

                            break;
                        }
                    case ImageHandlingMode.UserAnimated:
                        {
                            // UserAnimated and Interactive share the same three handlers;
                            // OnMouseMove branches on the mode.
                            image.MouseMove += ImageViewerAttachedBehaviour.OnMouseMove;
                            image.PreviewMouseLeftButtonDown += ImageViewerAttachedBehaviour.OnMouseLeftButtonDown;
                            image.PreviewMouseLeftButtonUp += ImageViewerAttachedBehaviour.OnMouseLeftButtonUp;

                            // Setting index 0 shows the first frame right away, because the reset
                            // left the index at Int32.MinValue, which CurrentImageIndexChanged
                            // ignores.
                            ImageViewerAttachedBehaviour.SetCurrentImageIndex(image, 0);

                        } break;

                    case ImageHandlingMode.Interactive:
                        {
                            image.MouseMove += ImageViewerAttachedBehaviour.OnMouseMove;
                            image.PreviewMouseLeftButtonDown += ImageViewerAttachedBehaviour.OnMouseLeftButtonDown;
                            image.PreviewMouseLeftButtonUp += ImageViewerAttachedBehaviour.OnMouseLeftButtonUp;

                            // The transforms must exist before the updates, since GetTransform
                            // returns null without a TransformGroup and both updates then do
                            // nothing.
                            ImageViewerAttachedBehaviour.CreateTransforms(image);
                            // Scale goes first because it re-coerces the translate factors against
                            // the new scaled size before the translation is applied.
                            ImageViewerAttachedBehaviour.UpdateScaleTransform(image);
                            ImageViewerAttachedBehaviour.UpdateTranslateTransform(image);

                        } break;
                }
            }
        }

        /// <summary>
        ///   Sets all attached properties to a state, that no image handling is active.
        /// </summary>
        /// <param name="image">Image element.</param>
        private static void ResetBehavior(Image image)
        {
            if (image == null)
            {
                return;
            }

            // Removing a handler that was never added does nothing, so this is harmless on the
            // first call.
            image.MouseMove -= ImageViewerAttachedBehaviour.OnMouseMove;
            image.PreviewMouseLeftButtonDown -= ImageViewerAttachedBehaviour.OnMouseLeftButtonDown;
            image.PreviewMouseLeftButtonUp -= ImageViewerAttachedBehaviour.OnMouseLeftButtonUp;

            // Passing a null animation removes the running animation; otherwise it would keep
            // overriding the SetCurrentImageIndex below.
            image.BeginAnimation(ImageViewerAttachedBehaviour.CurrentImageIndexProperty, null);
            // Int32.MinValue is the "inactive" index; CurrentImageIndexChanged ignores negative
            // values, so the current Source stays as it is.
            ImageViewerAttachedBehaviour.SetCurrentImageIndex(image, Int32.MinValue);

            // Clears any pan/zoom group left over from Interactive mode.
            image.RenderTransform = null;
        }

        /// <summary>
        ///   Apply the next image to the Source of the Image element.
        /// </summary>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void CurrentImageIndexChanged
            (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var image = dependencyObject as Image;
            if (image != null)
            {
                // Negative values, including the Int32.MinValue reset marker, leave the Source
                // alone.
                if ((int)e.NewValue >= 0)
                {
                    var imagePaths = ImageViewerAttachedBehaviour.GetImagePaths(image);
                    var gifFrame = ImageViewerAttachedBehaviour.GetGIFImageSource(image) as BitmapFrame;

                    // This is a gif!
                    if (gifFrame != null && gifFrame.Decoder != null)
                    {
                        // The index must be below Frames.Count; the animation and the drag math
                        // both keep it in the range [0, frameCount).
                        image.Source = gifFrame.Decoder.Frames[(int)e.NewValue];
                    }
                    // This is a typical image paths list.
                    else if (imagePaths != null && imagePaths.Count > 0)
                    {
                        // A new BitmapImage is built on every change, so an auto-animated path
                        // list reloads each image once per frame.
                        image.Source = new BitmapImage(new Uri(imagePaths[(int)e.NewValue], UriKind.RelativeOrAbsolute));
                    }
                }
            }
        }

        /// <summary>
        ///   Handles the mouse movements for an image.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Mouse event arguments.</param>
        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                // Polls the live button state instead of relying on the down/up events, so moving
                // without a pressed button does nothing.
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // On these modes we need to calculate some mouse movement stuff
                    // so get these stuff and do the calculation if it goes on
                    Point mouseDownPosition = GetMouseDownPosition(image);
                    // Positions are taken relative to the parent, because in Interactive mode the
                    // image itself moves under its own translation.
                    Point currentPosition = Mouse.GetPosition(GetParent(image));

                    // Indeed, we are on some specific mode so calculate mouse movements
                    if (!Double.IsNaN(mouseDownPosition.X) && !Double.IsNaN(mouseDownPosition.Y))
                    {
                        // Capture keeps move events coming after the pointer leaves the image during a
                        // drag.
                        image.CaptureMouse();

                        if (ImageViewerAttachedBehaviour.GetImageHandlingMode(image) == ImageHandlingMode.Interactive)
                        {
                            // The offsets are down minus current, so subtracting them from the
                            // stored translation moves the image with the pointer.
                            double x = mouseDownPosition.X - currentPosition.X;
                            double y = mouseDownPosition.Y - currentPosition.Y;

                            // Until the pointer moves 5 units on either axis the image stays put,
                            // so a plain click does not pan. A move of (3, 2) does nothing; (6, 0)
                            // pans.
                            if ((Math.Abs(x) >= MouseSensitivity) || (Math.Abs(y) >= MouseSensitivity))
                            {
                                Point point = ImageViewerAttachedBehaviour.GetMouseDownTranslateFactor(image);
                                // These setters pass through the coerce callbacks, which keep the
                                // pan inside the parent bounds.
                                ImageViewerAttachedBehaviour.SetTranslateFactorX(image, point.X - x);
                                ImageViewerAttachedBehaviour.SetTranslateFactorY(image, point.Y - y);
                            }
                        }
                        else
                        {
                            int frameCount = Int32.MinValue;

                            var imagePaths = ImageViewerAttachedBehaviour.GetImagePaths(image);
                            var gifFrame = ImageViewerAttachedBehaviour.GetGIFImageSource(image) as BitmapFrame;

                            // This is a gif!
                            if (gifFrame != null && gifFrame.Decoder != null)
                            {
                                frameCount = gifFrame.Decoder.Frames.Count;
                            }
                            // This is a typical image paths list.
                            else if (imagePaths != null && imagePaths.Count > 0)
                            {
                                frameCount = imagePaths.Count;
                            }

                            if (frameCount > 0)
                            {
                                var mouseDownImageIndex = ImageViewerAttachedBehaviour.GetMouseDownImageIndex(image);
                                // The image width is split into one strip per frame, so dragging
                                // across its full width steps through every frame once. With a
                                // width of 200 and 10 frames, each 20 units of drag is one frame.
                                var frameSize = image.ActualWidth / frameCount;

                                // The int cast truncates toward zero, and C# % keeps the sign of
                                // the dividend, so the result can be negative.
                                var imageIndex =
                                    (mouseDownImageIndex + (int)((currentPosition.X - mouseDownPosition.X) / frameSize))
                                        % frameCount;
                                // Wraps a negative remainder into range: with 10 frames, -3
                                // becomes 7.
                                imageIndex = (imageIndex < 0) ? (imageIndex + frameCount) : imageIndex;

                                ImageViewerAttachedBehaviour.SetCurrentImageIndex(image, imageIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Sets a couple of attached properties for the MouseMove action and hides the arrow targets.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Mouse button event arguments.</param>
        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                // Saves the drag start relative to the parent, the same reference OnMouseMove
                // uses.
                ImageViewerAttachedBehaviour.SetMouseDownPosition(image, Mouse.GetPosition(GetParent(image)));

                // Frame-scrub modes store the start frame; Interactive mode stores the start
                // translation. OnMouseMove adds the drag offset to whichever was saved.
                if (GetImageHandlingMode(image) != ImageHandlingMode.Interactive)
                {
                    ImageViewerAttachedBehaviour.SetMouseDownImageIndex(image,
                        ImageViewerAttachedBehaviour.GetCurrentImageIndex(image));
                }
                else
                {
                    ImageViewerAttachedBehaviour.SetMouseDownTranslateFactor(image,
                        new Point(ImageViewerAttachedBehaviour.GetTranslateFactorX(image),
                            ImageViewerAttachedBehaviour.GetTranslateFactorY(image)));
                }

                // The arrow icons are hidden for the length of the drag; OnMouseLeftButtonUp shows
                // them again.
                image.SetValue(ImageViewerAttachedBehaviour.ArrowIconVisibilityProperty, Visibility.Hidden);
            }
        }

        /// <summary>
        ///   Releases the mouse capture and shows the arrow targets again.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Mouse button event arguments.</param>
        private static void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                image.SetValue(ImageViewerAttachedBehaviour.ArrowIconVisibilityProperty, Visibility.Visible);
                ImageViewerAttachedBehaviour.SetMouseDownPosition(image, new Point(Double.NaN, Double.NaN));
                // Pairs with the CaptureMouse in OnMouseMove.
                image.ReleaseMouseCapture();
            }
        }

        #endregion
        #region Interactive Transformations

        /// <summary>
        ///   Adjusts the image scale for the zooming purpose.
        /// </summary>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void ScaleTransformPropertiesChanged
            (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var image = dependencyObject as Image;

            // Scale only for interactive mode
            if (image != null)
            {
                // Outside Interactive mode these properties may still change, but there is no
                // transform to update.
                if (GetImageHandlingMode(image) == ImageHandlingMode.Interactive)
                {
                    UpdateScaleTransform(image);
                }
            }
        }

        /// <summary>
        ///   Adjusts the image position for the translation purpose.
        /// </summary>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void TranslateTransformPropertiesChanged
            (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var image = dependencyObject as Image;

            // Translate only for interactive mode
            if (image != null)
            {
                if (GetImageHandlingMode(image) == ImageHandlingMode.Interactive)
                {
                    UpdateTranslateTransform(image);
                }
            }
        }

        /// <summary>
        ///   Creates the transformation setup for the Image element.
        /// </summary>
        /// <param name="image">Image element.</param>
        private static void CreateTransforms(Image image)
        {
            var transformGroup = new TransformGroup();
            // Order matters: scale first, then translate, so translation stays in parent units and
            // is not multiplied by the zoom.
            transformGroup.Children.Add(new ScaleTransform());
            transformGroup.Children.Add(new TranslateTransform());
            
            // Scaling around the center is what lets the coerce bounds be symmetric, at ± half of
            // the overflow.
            image.RenderTransformOrigin = new Point(0.5, 0.5);
            image.RenderTransform = transformGroup;
        }

        /// <summary>
        ///   Updates the scale transformation for the Image element.
        /// </summary>
        /// <param name="image">Image element.</param>
        private static void UpdateScaleTransform(Image image)
        {
            var scaleTransform = GetTransform<ScaleTransform>(image);
            if (scaleTransform != null)
            {
                scaleTransform.ScaleX = GetScaleFactor(image);
                // Zoom is always uniform; the single factor sets both axes.
                scaleTransform.ScaleY = GetScaleFactor(image);

                // This statements are necessary to update the translate directions 
                // on current scale factor and push the attached property setter outside
                var translateX = GetTranslateFactorX(image);
                var translateY = GetTranslateFactorY(image);

                // Calls the coerce logic by hand because a scale change does not re-coerce the
                // translate properties. Without this, zooming out could leave the image panned
                // past the parent edge.
                var translateCoercedX = (double)CoerceTranslateFactorX(image, translateX);
                var translateCoercedY = (double)CoerceTranslateFactorY(image, translateY);

                // Writes only when the clamp changes the value, which avoids a redundant change
                // notification.
                if (translateX != translateCoercedX)
                {
                    SetTranslateFactorX(image, translateCoercedX);
                }
                if (translateY != translateCoercedY)
                {
                    SetTranslateFactorY(image, translateCoercedY);
                }
            }
        }
        /// <summary>
        ///   Updates the translation transformation for the Image element.
        /// </summary>
        /// <param name="image">Image element.</param>
        private static void UpdateTranslateTransform(Image image)
        {
            var translateTransform = GetTransform<TranslateTransform>(image);
            if (translateTransform != null)
            {
                translateTransform.X = GetTranslateFactorX(image);
                translateTransform.Y = GetTranslateFactorY(image);
            }
        }

        private static T GetTransform<T>(Image image) where T : Transform
        {
            var transformGroup = image.RenderTransform as TransformGroup;
            if (transformGroup == null)
            {
                // A null result means there is no transform group to update, as outside
                // Interactive mode.
                return default(T);
            }

            return transformGroup.Children.OfType<T>().FirstOrDefault();
        }

        private static FrameworkElement GetParent(Image image)
        {
            DependencyObject parent = image.Parent;
            // Falls back to the image itself when its parent is not a FrameworkElement, for
            // example when it has no parent.
            return (parent as FrameworkElement) ?? image;
        }

        private static object CoerceTranslateFactorX(DependencyObject dependencyObject, object baseValue)
        {
            var image = dependencyObject as Image;
            if (image != null)
            {
                // Worked example: with a parent width of 300, an image width of 200 and a scale of
                // 2, the scaled width is 400, so the pan is limited to ±50.
                var maxWidthScaleFactor = GetParent(image).ActualWidth;
                var imageWidth = image.ActualWidth * GetScaleFactor(image);
                // An image that fits inside the parent is always centered, so any pan is coerced
                // to 0.
                if (imageWidth <= maxWidthScaleFactor)
                {
                    return 0.0;
                }
                else if (Math.Abs((double)baseValue) > ((imageWidth - maxWidthScaleFactor) / 2))
                {
                    // With Math.Sign the clamp keeps the drag direction. A base value of 0 never
                    // reaches this branch, because |0| is not above a non-negative limit.
                    return ((imageWidth - maxWidthScaleFactor) / 2) * Math.Sign((double)baseValue);
                }
            }

            return baseValue;
        }

        private static object CoerceTranslateFactorY(DependencyObject dependencyObject, object baseValue)
        {
            var image = dependencyObject as Image;
            if (image != null)
            {
                var maxHeightScaleFactor = GetParent(image).ActualHeight;
                var imageHeight = image.ActualHeight * GetScaleFactor(image);
                // Same rule as CoerceTranslateFactorX, applied to height: a fitting image is
                // centered, and an overflowing one pans at most half its overflow each way.
                if (imageHeight <= maxHeightScaleFactor)
                {
                    return 0.0;
                }
                else if (Math.Abs((double)baseValue) > ((imageHeight - maxHeightScaleFactor) / 2))
                {
                    return ((imageHeight - maxHeightScaleFactor) / 2) * Math.Sign((double)baseValue);
                }
            }

            return baseValue;
        }

        /// <summary>
        ///   Mouse sensitivity influencing the translation while mouse is moving.
        /// </summary>
        private const double MouseSensitivity = 5.0;

        /// <summary>
        ///   Several modes for image handling. 
        /// </summary>
        public enum ImageHandlingMode
        {
            /// <summary>
            ///   No image handling active.
            /// </summary>
            None = 0,

            /// <summary>
            ///   Animates a GIF or a sequence of images automatically.
            /// </summary>
            AutoAnimated = 1,

            /// <summary>
            ///   Animates a sequence of images by the users behaviour.
            /// Move the mouse to the left or right to step back or forward in the animation.
            /// </summary>
            UserAnimated = 2,

            /// <summary>
            ///   Allows mouse dragging and zoom functions.
            /// </summary>
            Interactive = 3,
        }

        #endregion
    }
}
