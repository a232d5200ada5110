/*
 * Turns a pair of direction cosines L and M into X/Y elevation offsets in radians, then maps those
 * offsets into a rectangle for plotting. SetLM or SetInvalid sets the state, and GetXY reads it
 * back together with the valid and accepted flags.
 */
using System;
using System.Drawing;

namespace Ixmebex.UIControls
{
	public class LMSample
	{
		private double			m_dfElevationX;
		private double			m_dfElevationY;
		private bool			m_bValid;
		private bool			m_bAccepted;

		public LMSample()
		{
			// Zero - Nothing to do
			
		}

		public void	SetLM	(double dfL, double dfM, bool bAccepted)
		{
			double	dfN;
			double	dfAngleToTarget;
			double	dfAngleW;

			// Each value is clamped on its own, but L²+M² can still exceed 1 (L = M = 0.8 gives
			// 1.28). N then becomes NaN, which GetXY rejects.
			if (dfL < -1) dfL = -1;
			if (dfL > 1) dfL = 1;
			if (dfM < -1) dfM = -1;
			if (dfM > 1) dfM = 1;

			if (dfL >= -1 && dfL <= 1 && dfM >= -1 && dfM <= 1)
			{
				m_bValid = true;
				m_bAccepted = bAccepted;

				// Work out the N
				dfN = Math.Sqrt(1 - (dfL*dfL + dfM*dfM));

				// Cosine rule; gives us the angle to the target
				dfAngleToTarget = (Math.PI/2) - Math.Atan(dfN / Math.Sqrt(dfL*dfL + dfM*dfM));
				// The angle computed above equals asin(√(L²+M²)) in radians. At L = M = 0, N/0 is
				// infinity, its arctangent is π/2, and the angle is 0.
				if (dfAngleToTarget > 90) dfAngleToTarget = 90;
				if (dfAngleToTarget < 0) dfAngleToTarget = 0;

				// Work out the angle W, based on the LM
				// This is done via gonimetry, and converting as radians to standard unit circle.
				dfAngleW = Math.Atan2(dfL, dfM);
				// Moves negative atan2 results up by 2π so the angle lies in [0, 2π] and one
				// quadrant branch matches.
				if (dfAngleW < 0) dfAngleW += 2*Math.PI;

				// Quadrant 1
				if (dfAngleW >= 0 && dfAngleW <= Math.PI/2)
				{
					// Each quadrant branch reduces to X = angle·sin W and Y = angle·cos W.
					// Example: L = 0.6, M = 0 gives N = 0.8, angle ≈ 0.644 and W = π/2, so X ≈
					// 0.644 and Y = 0.
					m_dfElevationX = Math.Cos((Math.PI/2) - dfAngleW) * dfAngleToTarget;
					m_dfElevationY = Math.Sin((Math.PI/2) - dfAngleW) * dfAngleToTarget;
				}
				else
				if (dfAngleW > Math.PI/2 && dfAngleW <= Math.PI)
				{
					m_dfElevationX = Math.Sin(Math.PI - dfAngleW) * dfAngleToTarget;
					m_dfElevationY = -(Math.Cos(Math.PI - dfAngleW) * dfAngleToTarget);
				}
				else
				if (dfAngleW > Math.PI && dfAngleW <= 3*(Math.PI/2))
				{
					m_dfElevationX = -(Math.Cos((3*(Math.PI/2)) - dfAngleW) * dfAngleToTarget);
					m_dfElevationY = -(Math.Sin((3*(Math.PI/2)) - dfAngleW) * dfAngleToTarget);
				}
				else
				if (dfAngleW > 3*(Math.PI/2) && dfAngleW <= 2*Math.PI)
				{
					m_dfElevationX = -Math.Sin(2*Math.PI - dfAngleW) * dfAngleToTarget;
					m_dfElevationY = Math.Cos(2*Math.PI - dfAngleW) * dfAngleToTarget;
				}
			}
		}

		/// <summary>
		/// Zeroed elevations make GetXY return the rectangle's centre together with false.
		/// </summary>
		public void	SetInvalid	()
		{
			m_dfElevationX = 0;
			m_dfElevationY = 0;
			m_bAccepted = false;
			m_bValid = false;
		}

		/// <summary>
		/// Converts the result couple to XY.
		/// </summary>
		/// <param name="fX">[out] X value.</param>
		/// <param name="fY">[out] Y value.</param>
		public bool	GetXY	(out float fX, out float fY, RectangleF rect, out bool bAccepted)
		{
			PointF		ptCenter = new PointF(rect.X + (rect.Width / 2), rect.Y + (rect.Height / 2));
			double		dfUnitsPerRadianX;
			double		dfUnitsPerRadianY;

			fX = 0;
			fY = 0;

			// Half the rectangle spans π/2, so an elevation of π/2 reaches the edge. Example: a
			// 200×200 rect at the origin has 63.66 units per radian, so X = 0.644 becomes 41 after
			// truncation and fX = 141.
			dfUnitsPerRadianX = (rect.Width / 2) / (Math.PI/2);
			dfUnitsPerRadianY = (rect.Height / 2) / (Math.PI/2);

            // An elevation beyond π, or NaN, leaves fX and fY at 0 and clears m_bValid until SetLM
            // runs again.
            if (Math.Abs(m_dfElevationX) > Math.PI || Double.IsNaN(m_dfElevationX))
            {
                bAccepted = false;
                m_bValid = false;
            }
            else
            if (Math.Abs(m_dfElevationY) > Math.PI || Double.IsNaN(m_dfElevationY))
            {
                bAccepted = false;
                m_bValid = false;
            }
            else
            {
			    fX = ptCenter.X + (int) (m_dfElevationX * dfUnitsPerRadianX);
			    // Subtracting makes positive Y elevation move up the screen.
			    fY = ptCenter.Y - (int) (m_dfElevationY * dfUnitsPerRadianY);

			    bAccepted = m_bAccepted;
            }
			return m_bValid;
		}


	}
}
