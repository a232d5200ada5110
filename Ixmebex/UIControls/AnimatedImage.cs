using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
		/// <summary>
		/// Plays the images of an ImageList in order on a timer. It either loops or stops on the
		/// last frame.
		/// </summary>
		public class AnimatedImage : System.Windows.Forms.UserControl
		{
			private System.Windows.Forms.Timer m_AnimationTimer;

			protected override void	Dispose	( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
					if (m_OldBitmap != null)
					{
						m_OldBitmap.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				this.m_AnimationTimer = new System.Windows.Forms.Timer(this.components);
				this.SuspendLayout();
				// 
				// AnimatedImage
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.BackColor = System.Drawing.Color.Transparent;
				this.DoubleBuffered = true;
				this.Name = "AnimatedImage";
				this.Size = new System.Drawing.Size(64, 64);
				this.Paint += new System.Windows.Forms.PaintEventHandler(this.AnimatedImage_Paint);
				this.ResumeLayout(false);

			}

			public bool Running
			{
				get
				{
					return m_bRunning;
				}
			}

			public bool Looping
			{
				get
				{
					return m_bLooping;
				}
				set
				{
					m_bLooping = value;
				}
			}

			public int TimerInterval
			{
				get
				{
					return m_nTimerInterval;
				}
				set
				{
					// Takes effect only at the next Start.
					m_nTimerInterval = value;
				}
			}

			public ImageList  ImageList
			{
				get
				{
					return m_ImageList;
				}
				set
				{
					m_ImageList = value;
					Invalidate();
					// Resetting the index keeps it inside a new list that may be shorter. The
					// repaint asked for by Invalidate happens later, so it draws frame 0.
					m_nIndex = 0;
				}
			}

			public override object InitializeLifetimeService()
			{
				return null;
			}

			public void	Start	()
			{
				// Stopping first means a call while running restarts with the current interval.
				// Timer.Interval rejects values below 1 with ArgumentOutOfRangeException.
				m_AnimationTimer.Stop();
				// A non-looping animation held on its last frame plays again from the first.
				if (!m_bLooping && m_ImageList != null && m_nIndex == m_ImageList.Images.Count - 1)
				{
					m_nIndex = 0;
					Invalidate();
				}
				m_AnimationTimer.Interval = m_nTimerInterval;
				m_AnimationTimer.Start();
				m_bRunning = true;
			}

			public void	Stop()
			{
				m_AnimationTimer.Stop();
				m_bRunning = false;
			}

			private System.ComponentModel.IContainer components = null;
			private Bitmap  m_OldBitmap = null;
			private Bitmap	m_NewBitmap = null;
			private ImageList m_ImageList = null;
			private int m_nTimerInterval = 200;
			private int m_nIndex = 0;
			private bool m_bLooping = true;
			public bool m_bRunning = false;

			public AnimatedImage()
			{
				// Required for Windows.Forms Class Composition Designer support
				InitializeComponent();

				// Trap WM_PAINT to produce Double Buffered UI
				DoubleBuffered = true;

				//Add a event handler for the timer
				m_AnimationTimer.Tick += new EventHandler(m_AnimationTimer_Tick);
			}

			private void	m_AnimationTimer_Tick	(object sender, EventArgs e)
			{
				if (ImageList == null || ImageList.Images.Count == 0)
					return;
				m_nIndex++;

				if (m_nIndex >= ImageList.Images.Count)
				{
					if (Looping)
					{
						m_nIndex = 0;
					}
					else
					{
						// Holds the last frame. This stop leaves Running true; only Stop clears
						// it.
						m_nIndex = ImageList.Images.Count - 1;
						m_AnimationTimer.Stop();
					}
				}

				Invalidate();
			}

			private void	AnimatedImage_Paint	(object sender, PaintEventArgs e)
			{
				Graphics g = e.Graphics;
				Rectangle r = ClientRectangle;

				try
				{
					// Check to see if ImageList is set, if not then a user
					// defined list has not been set and we can just paint the
					// value of the individual image to the screen.
					if (m_ImageList ==  null)
					{
						g.FillRectangle(Brushes.White, r);
						return;
					}
					// Check to see if there are images in the ImageLIst and if yes
					// then go through each of them and draw the images to the
					// screen based on the image draw timertick class
					if (m_ImageList.Images.Count > 0)
					{
						// The drawn bitmap is kept until the next paint, which disposes it.
						m_NewBitmap = m_ImageList.Images[m_nIndex] as Bitmap;

						// At matching size the frame is drawn at the list's ImageSize; otherwise
						// it is stretched to the control.
						if (this.ClientRectangle.Size == m_NewBitmap.Size)
						{
							// If dimentions of the images are correct then do not scale the image.
							// produce normal output.
							g.DrawImage(m_NewBitmap, 0,0,m_ImageList.ImageSize.Width, m_ImageList.ImageSize.Height);
						}
						else
						{
							g.DrawImage(m_NewBitmap,0,0,Size.Width,Size.Height);
						}
						if (m_OldBitmap != null)
						{
							m_OldBitmap.Dispose();
						}
						m_OldBitmap = m_NewBitmap;
					}
					else
					{
						g.FillRectangle(Brushes.White, r);
					}
				}
				catch(Exception err)
				{
					// The error is logged rather than rethrown, so a bad frame does not break
					// painting.
					WindowsEvent.Log(err);
				}
			}
		}
}
