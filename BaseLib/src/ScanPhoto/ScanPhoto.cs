using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BaseLib.ScanPhoto
{
    /// <summary>
    /// A scanned image of a record (a person's photo or signature): shows it and lets the operator
    /// load it from a file or paste it, or clear it. A new image is scaled down to fit
    /// MaxImageResolution and, for a signature, turned black and white; it is stored as PNG. An
    /// image that was set and not replaced keeps its stored bytes.
    /// </summary>
    public class ScanPhoto : UserControl
    {
        private PictureBox pictureImage;
        private Panel panelButtons;
        private Button buttonLoad;
        private Button buttonPaste;
        private Button buttonClear;
        private OpenFileDialog openImageDialog;

        private Image _image;
        private byte[] _serialized;
        private bool _isReadOnly;

        public ScanPhoto()
        {
            InitializeComponent();
            MaxImageResolution = new Size(360, 450);
            UpdateButtons();
        }

        /// <summary>
        /// Hides the buttons, so the image can only be looked at.
        /// </summary>
        [DefaultValue(false)]
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Loaded images are reduced to two colours (black ink on white), as a signature is kept.
        /// An image already set is left as it is.
        /// </summary>
        [DefaultValue(false)]
        public bool BlackAndWhite { get; set; }

        /// <summary>
        /// The largest width and height a loaded image keeps; a bigger one is scaled down with its
        /// proportions kept.
        /// </summary>
        public Size MaxImageResolution { get; set; }

        /// <summary>The image shown, or null when there is none.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ImageScan => _image;

        /// <summary>
        /// The image as stored in the record: the bytes that were set, as long as the image was not
        /// replaced, otherwise the new image as PNG; null when there is no image. Bytes that are
        /// not an image show no image but are kept.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte[] ImageScanSerialized
        {
            get
            {
                if (_serialized != null)
                    return _serialized;
                if (_image == null)
                    return null;
                using (var stream = new MemoryStream())
                {
                    _image.Save(stream, ImageFormat.Png);
                    _serialized = stream.ToArray();
                }
                return _serialized;
            }
            set
            {
                SetImage(value == null || value.Length == 0 ? null : Decode(value));
                _serialized = value == null || value.Length == 0 ? null : value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// A copy that no longer needs the stream it was read from; null when the bytes are not an
        /// image.
        /// </summary>
        private static Image Decode(byte[] bytes)
        {
            try
            {
                using (var stream = new MemoryStream(bytes))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private void SetImage(Image image)
        {
            var old = _image;
            _image = image;
            _serialized = null;
            pictureImage.Image = image;
            old?.Dispose();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            panelButtons.Visible = !_isReadOnly;
            buttonClear.Enabled = _image != null || _serialized != null;
        }

        /// <summary>
        /// Scales the image to fit MaxImageResolution and, when BlackAndWhite is set, reduces it to
        /// black and white by brightness.
        /// </summary>
        private Image Prepare(Image source)
        {
            var width = source.Width;
            var height = source.Height;
            if (MaxImageResolution.Width > 0 && MaxImageResolution.Height > 0 &&
                (width > MaxImageResolution.Width || height > MaxImageResolution.Height))
            {
                var scale = Math.Min((double)MaxImageResolution.Width / width, (double)MaxImageResolution.Height / height);
                width = Math.Max(1, (int)Math.Floor(width * scale));
                height = Math.Max(1, (int)Math.Floor(height * scale));
            }

            var result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.Clear(Color.White);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(source, new Rectangle(0, 0, width, height));
            }

            if (BlackAndWhite)
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        var pixel = result.GetPixel(x, y);
                        // Brightness below the middle counts as ink.
                        var brightness = 0.299 * pixel.R + 0.587 * pixel.G + 0.114 * pixel.B;
                        result.SetPixel(x, y, brightness < 128 ? Color.Black : Color.White);
                    }
                }
            }
            return result;
        }

        private void LoadImage(Image source)
        {
            SetImage(Prepare(source));
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            if (openImageDialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                using (var stream = File.OpenRead(openImageDialog.FileName))
                using (var image = Image.FromStream(stream))
                {
                    LoadImage(image);
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is UnauthorizedAccessException || ex is OutOfMemoryException)
            {
                ErrorLib.ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Warning, ErrorLib.FlexiCRMFacilityCode.PickFileControl,
                    ErrorLib.FlexiCRMErrorCode.WarningImageFileInvalid);
            }
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            if (!Clipboard.ContainsImage())
                return;
            using (var image = Clipboard.GetImage())
            {
                if (image != null)
                    LoadImage(image);
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            SetImage(null);
        }

        private void InitializeComponent()
        {
            pictureImage = new PictureBox();
            panelButtons = new Panel();
            buttonLoad = new Button();
            buttonPaste = new Button();
            buttonClear = new Button();
            openImageDialog = new OpenFileDialog();
            ((ISupportInitialize)pictureImage).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();

            pictureImage.BackColor = Color.White;
            pictureImage.BorderStyle = BorderStyle.FixedSingle;
            pictureImage.Dock = DockStyle.Fill;
            pictureImage.Name = "pictureImage";
            pictureImage.SizeMode = PictureBoxSizeMode.Zoom;
            pictureImage.TabStop = false;

            buttonLoad.Location = new Point(0, 4);
            buttonLoad.Name = "buttonLoad";
            buttonLoad.Size = new Size(90, 25);
            buttonLoad.TabIndex = 0;
            buttonLoad.Text = "Завантажити...";
            buttonLoad.UseVisualStyleBackColor = true;
            buttonLoad.Click += buttonLoad_Click;

            buttonPaste.Location = new Point(94, 4);
            buttonPaste.Name = "buttonPaste";
            buttonPaste.Size = new Size(75, 25);
            buttonPaste.TabIndex = 1;
            buttonPaste.Text = "Вставити";
            buttonPaste.UseVisualStyleBackColor = true;
            buttonPaste.Click += buttonPaste_Click;

            buttonClear.Location = new Point(173, 4);
            buttonClear.Name = "buttonClear";
            buttonClear.Size = new Size(75, 25);
            buttonClear.TabIndex = 2;
            buttonClear.Text = "Очистити";
            buttonClear.UseVisualStyleBackColor = true;
            buttonClear.Click += buttonClear_Click;

            panelButtons.Controls.Add(buttonLoad);
            panelButtons.Controls.Add(buttonPaste);
            panelButtons.Controls.Add(buttonClear);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(250, 32);

            openImageDialog.Filter = "Зображення|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|Усі файли|*.*";
            openImageDialog.Title = "Вибір файлу зображення";

            Controls.Add(pictureImage);
            Controls.Add(panelButtons);
            Name = "ScanPhoto";
            Size = new Size(250, 300);
            ((ISupportInitialize)pictureImage).EndInit();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                openImageDialog.Dispose();
                _image?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
