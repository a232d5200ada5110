using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Ixmebex.UIControls
{
	/// <summary>
	/// This user control plots in hemisphere view position samples which consist of angle difference to mean and elevation (zero is horizon, 90 is straight down).
	/// Samples can be placed or erased individually.  Colored sample dots represent accepted/rejected samples.  
	/// A mean sample plus 'jitter lines' are also plotted and represent a different accepted/rejected color.
	/// Plot sizing is always on user control, thus resizing user control resizes plot ... plot aspect is always 1x1
	/// </summary>
	public class HemispherePlotCtrl : System.Windows.Forms.UserControl
	{
		#region Data members

		// default colours which may be changed
		private Color m_AxisClr = Color.Blue;
		private Color m_AxisLabelClr = Color.Blue;
		private Color m_RimGradient1 = Color.DarkGray;
		private Color m_RimGradient2 = Color.LightGray;
		private Color m_FaceGradient1 = Color.SteelBlue;
		private Color m_FaceGradient2 = Color.LightBlue;
		private Color m_AcceptedSampleColor = Color.Goldenrod;
		private Color m_AcceptedMeanColor = Color.LimeGreen;
		private Color m_NonAcceptedSampleColor = Color.Red;

		// attributes which may be changed
		private bool m_DrawOuterRim = true;
		private bool m_FillGradientFace = true;

		// special constants				
		private const int cMARGIN = 10;
		private const int cMAX_CROSSES = 8;
		// samples
		private LMSample[] m_Samples = new LMSample[cMAX_CROSSES];
		private LMSample   m_MeanSample = new LMSample();

		#endregion

		#region Public properties

		/// <summary>
		/// Sets/gets the colour of the plot axes
		/// </summary>
		[Browsable(true)]
		public Color AxisColour
		{
			get{return m_AxisClr;}
			set	
            { 
                m_AxisClr = value; 
                Invalidate();
            }
		}
		
		/// <summary>
		/// Sets/gets the colour of the plot axis labels
		/// </summary>
		[Browsable(true)]
		public Color AxisLabelColour
		{
			get{return m_AxisLabelClr;}
			set	
			{ 
                m_AxisLabelClr = value; 
                Invalidate();
			}
		}
	
		/// <summary>
		/// Sets/gets the display of an rim around the plotting surface
		/// </summary>
		public bool DrawOuterRim
		{
			get{return m_DrawOuterRim;}
			set	
            { 
                m_DrawOuterRim = value; 
                Invalidate();
            }
		}

		/// <summary>
		/// Sets/gets the color of the rim top gradient colour of the plotting surface
		/// </summary>
		public Color RimColourTop
		{
			get{return m_RimGradient1;}
			set	
			{ 
                m_RimGradient1 = value; 
                Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the color of the rim bottom gradient colour of the plotting surface
		/// </summary>
		public Color RimColourBottom
		{
			get{return m_RimGradient2;}
			set	
			{ 
                m_RimGradient2 = value; 
                Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the display of an gradient around the plotting surface
		/// </summary>
		public bool FillFace
		{
			get{return m_FillGradientFace;}
			set	
			{ 
                m_FillGradientFace = value; 
                Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the color of the face top gradient colour of the plotting surface
		/// </summary>
		public Color FaceColourTop
		{
			get{return m_FaceGradient1;}
			set	
			{ 
                m_FaceGradient1 = value; 
                Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the color of the face bottom gradient colour of the plotting surface
		/// </summary>
		public Color FaceColourBottom
		{
			get{return m_FaceGradient2;}
			set	
			{ 
                m_FaceGradient2 = value; 
                Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the color of accepted samples the user plots in the hemisphere
		/// </summary>
		[Browsable(true)]
		public Color SampleAcceptedColour
		{
			get{return m_AcceptedSampleColor;}
			set	{ m_AcceptedSampleColor = value; Invalidate();}
		}

		/// <summary>
		/// Sets/gets colour of the accepted mean and jitter lines the user plots in the hemisphere
		/// </summary> 
		public Color AcceptedMeanColor
		{
			get{return m_AcceptedMeanColor;}
			set	{ m_AcceptedMeanColor = value; Invalidate();}
		}

		/// <summary>
		/// Sets/gets the color of non accepted samples the user plots in the hemisphere
		/// </summary>
		[Browsable(true)]
		public Color SampleNotAcceptedColour
		{
			get{return m_NonAcceptedSampleColor;}
			set	{ m_NonAcceptedSampleColor = value; Invalidate();}
		}

		#endregion Public properties

		public HemispherePlotCtrl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.InitializeComponent();

            //To avoid flickering when resizing.
            this.DoubleBuffered = true;

			if(m_Samples != null)
			{
				// Every slot gets its own instance up front, so PutSample, EraseSamples and
				// DrawSamples can use any index in range without a null check.
				for(int ssC=0; ssC < cMAX_CROSSES; ssC++)
				{
					m_Samples[ssC] = new LMSample();
				}
			}
		}

		public override Object InitializeLifetimeService()
		{
			// Returning null gives the object an unlimited lease when it is reached through .NET
			// remoting.
			return null;
		}

		#region Public 

		// Paint whole user control
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics  g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias; 
			g.InterpolationMode = InterpolationMode.Default;

			RectangleF drawingRect = GetDrawingRectangle();
			if(drawingRect != RectangleF.Empty)
			{
				// resolve relative rectangles for gradients
				RectangleF faceRect = drawingRect;
				// The face sits 10 pixels inside the square on every side, which leaves a band for
				// the rim and gives the key and labels their room.
				faceRect.Inflate(-cMARGIN, -cMARGIN);
						
				// Create an outer gradient from light gray to dark gray 
				if(m_DrawOuterRim)
				{
					// The gradient spans the whole square at 125 degrees, so the rim shades from
					// top colour to bottom colour across the control.
					using (LinearGradientBrush outside = new LinearGradientBrush(drawingRect, m_RimGradient1,m_RimGradient2,125F))
					{
						g.FillEllipse(outside, drawingRect);
					}	
				}

				// Create a central gradient from steel blue around to light blue.
				if(m_FillGradientFace)
				{
					GraphicsPath gradientPath = new GraphicsPath();
					gradientPath.AddEllipse(faceRect);
					using (PathGradientBrush innerFace = new PathGradientBrush(gradientPath))
					{
						// One surround colour is used for the whole edge, so the face shades
						// evenly from the centre colour out to the rim.
						innerFace.SurroundColors = new Color[1]{m_FaceGradient1};
						innerFace.CenterColor = m_FaceGradient2;
						g.FillPath(innerFace, gradientPath);
					}
					gradientPath.Dispose();
				}

				// Draw central elevation circles
				float midCircleOffset = DrawElevationCircles(g, faceRect);

				// Draw axis
				DrawAxis(g, faceRect, midCircleOffset);

				// Draw sample points
				DrawSamples(g, faceRect);

				// draw mean and non-mean samples key
				SizeF meanKeyStringSize    = g.MeasureString("Mean", this.Font);
				SizeF sampleKeyStringSize  = g.MeasureString("Sample", this.Font);

				// mean
				RectangleF meanKeyRect = faceRect;
				meanKeyRect.Width      = cMARGIN;
				meanKeyRect.Height     = cMARGIN;
				// The key marker is one margin wide and sits at the top right, shifted left by the
				// text width plus a 3 pixel gap so "Mean" ends at the face edge.
				meanKeyRect.X = faceRect.Right - meanKeyRect.Width - meanKeyStringSize.Width - 3;
				meanKeyRect.Y = faceRect.Top;
				
				using(Pen meanKeyLinePen = new Pen(m_AcceptedMeanColor, 2))
				{
					// draw cross for mean sample 
					g.DrawLine(meanKeyLinePen, meanKeyRect.X + (meanKeyRect.Width/2), meanKeyRect.Top, meanKeyRect.X + (meanKeyRect.Width/2), meanKeyRect.Bottom);
					g.DrawLine(meanKeyLinePen, meanKeyRect.Left, meanKeyRect.Top + (meanKeyRect.Height/2), meanKeyRect.Right, meanKeyRect.Top + (meanKeyRect.Height/2));
				}

				// print 'mean'
				using(SolidBrush brush = new SolidBrush(m_AcceptedMeanColor))
				{
					g.DrawString("Mean", this.Font, brush, meanKeyRect.Right + 3, meanKeyRect.Top - 2);
				}

				// ellipse rect inside face rectangle
				RectangleF nonMeanKeyRect = faceRect;
				nonMeanKeyRect.Width      = cMARGIN;
				nonMeanKeyRect.Height     = cMARGIN;
				// Same layout as the mean key, placed on the bottom edge of the face so the two
				// keys do not overlap.
				nonMeanKeyRect.X = faceRect.Right - nonMeanKeyRect.Width - sampleKeyStringSize.Width - 3;
				nonMeanKeyRect.Y = faceRect.Bottom - nonMeanKeyRect.Height;

				using(SolidBrush brush = new SolidBrush(m_AcceptedSampleColor))
				{
					g.FillEllipse(brush, nonMeanKeyRect);
					g.DrawString("Sample", this.Font, brush, nonMeanKeyRect.Right + 3, nonMeanKeyRect.Top - 2);
				}

			}
			
			// The base call comes last so Paint event handlers draw over the plot.
			base.OnPaint(e);
		}

        /// <summary>
        /// Place a sample within the plot
        /// </summary>
        /// <param name="sSampleNumber">The number of the sample to be drawn or replaced.
        ///                             Use this to add new samples or replace existing samples.  
        ///                             Each additional sample index number must be one greater than the last.  
        ///                             Thus if 5 crosses exist already, the sSampleIndex can be anything from 0 to 5 inclusive.
        /// </param>
        /// <param name="dfL">Angular difference in degrees</param>
        /// <param name="dfM">Elevation in degrees</param>
        /// <param name="bAccepted">If true sample colour is 'Accepted' otherwise its 'NotAccepted'</param>
        public void PutSample(short sSampleNumber, double dfL, double dfM, bool bAccepted)
		{
			// Indexes outside 0 to 7 are ignored without error. Any index inside the range is
			// written directly; nothing checks that it follows the last one used.
			if(!(sSampleNumber < 0 || sSampleNumber >= cMAX_CROSSES))
			{
				// Each set repaints the whole control, so placing several samples queues one paint
				// each until the next paint runs.
				m_Samples[sSampleNumber].SetLM(dfL, dfM, bAccepted);
				Invalidate();
			}
		}

        /// <summary>
        /// Place the mean and jitter line colour according to bAccepted. (currently no jitter line support)
        /// </summary>
        /// <param name="dfL">Angular difference in degrees</param>
        /// <param name="dfM">Elevation in degrees</param>
        /// <param name="bAccepted">If true jitter line colour is 'Accepted' otherwise its 'NotAccepted'</param>
        public void PutMeanSample(double dfL, double dfM, bool bAccepted)
		{
			// The mean has one slot; a new call replaces the previous mean.
			m_MeanSample.SetLM(dfL, dfM, bAccepted);
			Invalidate();
		}

        /// <summary>
        /// Erase all display samples
        /// </summary>
        public void EraseSamples()
		{
			// Every slot and the mean are cleared, then one repaint shows an empty plot.
			for(int ssC=0; ssC < cMAX_CROSSES; ssC++)
			{
				m_Samples[ssC].SetInvalid();
			}
			m_MeanSample.SetInvalid();
			Invalidate();
		}
		#endregion

		#region Private

		/// <summary>
		/// Create a rectangle centered on control that maintains a 1:1 AspectRatio
		/// </summary>
		/// <returns>Square rectangle centered inside user control for plotting</returns>
		private RectangleF GetDrawingRectangle()
		{
			// Drawing goes ahead when both sides are 30 or more, so the face keeps some size inside
			// the margins, and the square then takes the shorter side. A 175x173 control gives
			// centre (87,86) and a square of side 173 at (1,0); a 500x10 control draws nothing.
			if(this.Width >= 30 && this.Height >= 30)
			{
				Point c = new Point(this.Width / 2, this.Height / 2);
				int shortestLength = 0;
				if(this.Width < this.Height)
				{
					shortestLength = this.Width;
				}
				else
				{
					shortestLength = this.Height;
				}
				return new RectangleF(c.X - shortestLength/2, c.Y - shortestLength/2, shortestLength, shortestLength);
			}
			return RectangleF.Empty;
		}
	
		private float DrawElevationCircles(Graphics g, RectangleF rect)
		{
			// Ring spacing is one twelfth of the face width, so the sixth ring (radius 6 steps)
			// meets the face edge. For a 153 wide face the step is 12.75.
			float midCircleRadius = (float)((rect.Width/6.0)/2.0);
			float midCircleOffset = 0.0f;
			using (Pen gridPen = new Pen(this.ForeColor, 1f))
			{
				PointF midCentre = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
				RectangleF circleRect = new RectangleF(midCentre.X - midCircleRadius, midCentre.Y - midCircleRadius, midCircleRadius * 2.0F, midCircleRadius * 2.0F); 
				for (int step = 0; step < 6; step++) 
				{
					// The third ring and the outer ring are drawn thicker to mark the 45 and 90
					// elevations labelled in DrawAxis.
					if(step == 2 || step == 5)
					{
						gridPen.Width = 2.0f;
					}
					else
					{
						gridPen.Width = 1.0f;
					}
					
					// Read before the Inflate below, so this is the radius of the third ring (3
					// steps, a quarter of the face width). DrawAxis places the "45" labels at this
					// offset.
					if(step == 2)
					{
						midCircleOffset = circleRect.Width/2.0f;
					}
										
					g.DrawEllipse(gridPen, circleRect);
					// Each pass grows the rectangle by one step on every side, so ring n has
					// radius n+1 steps.
					circleRect.Inflate(midCircleRadius, midCircleRadius);
				}
			}			
			return midCircleOffset;
		}

		private void DrawAxis(Graphics g, RectangleF rect, float midCircleOffset)
		{
			using (Pen axisPen = new Pen(m_AxisClr, 2f))
			{
				using(Brush labelBrush = new SolidBrush(m_AxisLabelClr))
				{
					PointF centre       = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

					// the following included to cater for situation where another object did not properly restore its SmoothingMode
					g.SmoothingMode = SmoothingMode.Default;

					// The extra 2 pixels carry the 2 pixel pen past the bottom and right edges of
					// the face.
					g.DrawLine(axisPen, centre.X, rect.Top, centre.X, rect.Bottom + 2);
					g.DrawLine(axisPen, rect.X, centre.Y, rect.X + rect.Width + 2, centre.Y);
				
					SizeF axisLabelSize;
					SizeF midCircleStepLabelSize;
					String gridLabelString;

					// draw 90 elevation
					gridLabelString = "90";
					axisLabelSize = g.MeasureString(gridLabelString, this.Font);
					g.DrawString(gridLabelString, this.Font, labelBrush, rect.Right - (axisLabelSize.Width / 2f), centre.Y);

					// draw 45 elevation
					gridLabelString = "45";
					midCircleStepLabelSize = g.MeasureString(gridLabelString, this.Font);
					g.DrawString(gridLabelString, this.Font, labelBrush, (centre.X + midCircleOffset) - (midCircleStepLabelSize.Width / 2f), centre.Y);

					// draw 90 elevation
					gridLabelString = "90";
					g.DrawString(gridLabelString, this.Font, labelBrush, centre.X - axisLabelSize.Width, rect.Top - axisLabelSize.Height / 2f);
							
					// draw 45 elevation
					gridLabelString = "45";					
					g.DrawString(gridLabelString, this.Font, labelBrush, centre.X - midCircleStepLabelSize.Width, (centre.Y - (midCircleOffset + (midCircleStepLabelSize.Height/2f))));
				}
			}
		}

		/// <summary>
		/// Draws the mean sample cross and the individual sample dots
		/// </summary>
		private void DrawSamples(Graphics g, RectangleF rect)
		{
			float rx;
			float ry;
			bool isAccepted;
			SolidBrush acceptedBrush = new SolidBrush(m_AcceptedSampleColor);
			SolidBrush noAcceptedBrush = new SolidBrush(m_NonAcceptedSampleColor);
			
            // the following included to cater for situation where another object did not properly restore its SmoothingMode
            g.SmoothingMode = SmoothingMode.AntiAlias;

			// The mean cross is drawn only when GetXY returns true; it uses the mean colour when
			// accepted and the non accepted sample colour otherwise.
			if(m_MeanSample.GetXY(out rx, out ry, rect, out isAccepted))
			{
				Pen drawPen;
				if(isAccepted)
				{
					drawPen = new Pen(m_AcceptedMeanColor, 2);
				}
				else
				{
					drawPen = new Pen(m_NonAcceptedSampleColor, 2);
				}

				// Each arm is 15 pixels, giving a 30 pixel cross centred on the mean.
				int linelen = 15;
				g.DrawLine(drawPen, rx, ry-linelen, rx, ry+linelen);
				g.DrawLine(drawPen, rx-linelen, ry, rx+linelen, ry); 
				
				// The pen is created per paint, so it is released here rather than kept between
				// paints.
				drawPen.Dispose();
			}
			for(int ssC = 0; ssC < cMAX_CROSSES; ssC++)
			{
				if(m_Samples[ssC].GetXY(out rx, out ry, rect, out isAccepted))
				{
					// The margin constant doubles as the dot diameter; diameter/2 is integer
					// division, so a 10 pixel dot is offset 5 pixels to centre it.
					int diameter = cMARGIN;
					// Slots whose GetXY returns false are skipped, so cleared or never set samples
					// leave no dot.
					g.FillEllipse(isAccepted ? acceptedBrush : noAcceptedBrush, rx - diameter/2, ry - diameter/2, diameter, diameter);
					g.DrawEllipse(Pens.Black, rx - diameter/2, ry - diameter/2, diameter, diameter);
				}
			}
			acceptedBrush.Dispose();
			noAcceptedBrush.Dispose();
		}
		#endregion Private
		#region Region generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // HemispherePlotCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Name = "HemispherePlotCtrl";
            this.Size = new System.Drawing.Size(175, 173);
            this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
