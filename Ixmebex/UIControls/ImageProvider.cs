using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
	/// <summary>
	/// Icons for the job tree and the frame of reference combos. Each job image list holds 23 normal
	/// images in ImageType order followed by the same 23 greyed for cloaked nodes. The icons
	/// themselves are blank placeholders of the asked size.
	/// </summary>
	public static class ImageProvider
	{
		/// <summary>
		/// Icon resolution: Tiny 16, Small 24 and Normal 32 pixels square.
		/// </summary>
		public enum ImageSize { Tiny, Small, Normal }

		public enum ImageState { Active, Cloaked }

		/// <summary>
		/// Index of each icon in a job image list. The job tree and the combos name the same icons
		/// differently, so both names stand for one index. ObsType is not an icon: observation
		/// nodes add it to their frame's index to reach the data trace icons that the job tree
		/// appends after the 46 images of a list.
		/// </summary>
		public enum ImageType
		{
			ClearImage = 0,
			World = 1,				Global = World,
			Array = 2,
			Rigs = 3,				Rig = Rigs,
			Ship = 4,
			ROV = 5,				ROV_Type = ROV,
			Structure = 6,
			Beacon = 7,
			Transceiver = 8,		Surface_Transceiver = Transceiver,
			Position = 9,			Position_Sensor = Position,
			PitchRoll = 10,			Pitch_and_Roll = PitchRoll,
			Heading = 11,			Heading_Sensor = Heading,
			TOD = 12,				Tide = TOD,
			NavController = 13,		Nav_Controller = NavController,
			PAN = 14,
			Way_Point = 15,
			Computer = 16,
			Mobiles = 17,
			ArrayMobiles = 18,
			Tracker = 19,
			ObsType = 2 * c_NumJobImages
		}

		private const int c_NumJobImages = 23;
		private static readonly Dictionary<ImageSize, ImageList> s_JobImageLists = new Dictionary<ImageSize, ImageList>();
		private static readonly object s_Lock = new object();

		private static int GetPixelSize(ImageSize size)
		{
			switch (size)
			{
				case ImageSize.Tiny:	return 16;
				case ImageSize.Small:	return 24;
				default:				return 32;
			}
		}

		/// <summary>
		/// The shared list for a size: the normal images, then their greyed (cloaked) copies.
		/// </summary>
		public static ImageList GetJobImageList(ImageSize size)
		{
			lock (s_Lock)
			{
				ImageList list;
				if (!s_JobImageLists.TryGetValue(size, out list))
				{
					int pixels = GetPixelSize(size);
					list = new ImageList();
					list.ColorDepth = ColorDepth.Depth32Bit;
					list.ImageSize = new Size(pixels, pixels);

					Image[] active = new Image[c_NumJobImages];
					for (int i = 0; i < c_NumJobImages; i++)
					{
						active[i] = new Bitmap(pixels, pixels, PixelFormat.Format32bppArgb);
						list.Images.Add(active[i]);
					}
					for (int i = 0; i < c_NumJobImages; i++)
					{
						list.Images.Add(MakeGreyed(active[i]));
					}
					s_JobImageLists[size] = list;
				}
				return list;
			}
		}

		public static Image GetJobImage(ImageType type, ImageSize size, ImageState state)
		{
			int index = (int)type + (state == ImageState.Cloaked ? c_NumJobImages : 0);
			return GetJobImageList(size).Images[index];
		}

		/// <summary>
		/// The data trace (breadcrumb) overlay of the given size, greyed for cloaked nodes.
		/// </summary>
		public static Image GetDataTraceImage(ImageSize size, bool bCloaked)
		{
			int pixels = GetPixelSize(size);
			Bitmap trace = new Bitmap(pixels, pixels, PixelFormat.Format32bppArgb);
			return bCloaked ? MakeGreyed(trace) : trace;
		}

		/// <summary>
		/// A copy of image A with image B, scaled by the given factor of A's size, drawn over its
		/// top left corner.
		/// </summary>
		public static Image AddImageBToTopLeftOfImageA(Image imageA, Image imageB, float scale)
		{
			Bitmap result = new Bitmap(imageA.Width, imageA.Height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.DrawImage(imageA, 0, 0, imageA.Width, imageA.Height);
				g.DrawImage(imageB, 0, 0, imageA.Width * scale, imageA.Height * scale);
			}
			return result;
		}

		private static Image MakeGreyed(Image source)
		{
			Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			ColorMatrix grey = new ColorMatrix(new float[][]
			{
				new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
				new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
				new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
				new float[] { 0, 0, 0, 0.5f, 0 },
				new float[] { 0, 0, 0, 0, 1 }
			});
			using (ImageAttributes attributes = new ImageAttributes())
			using (Graphics g = Graphics.FromImage(result))
			{
				attributes.SetColorMatrix(grey);
				g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
			}
			return result;
		}
	}
}
