/*
 * Holds one flow station: stagnation pressure and temperature, gas properties, the hub and shroud
 * end points of its meridional line, a blockage factor and a meridional velocity gradient. The
 * main constructor builds three span objects at the hub, the RMS radius and the shroud. Each span
 * is given twice the point's Y and a span fraction: 0, SpanFracRMS's result and 1. Area and
 * VwRatio are recomputed from this stored state on every read.
 */
using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class station
    {
        private float _p0;
        private float _t0;
        private gasProps _props;
        private float _merVelGrad;
        private float _blockage;
        private PointF _hubPt;
        private PointF _shrPt;

        private span _hub;
        private span _rms;
        private span _shr;

        /// <summary>
        /// Leaves every field at its default, including null spans and gas properties, so VwRatio
        /// works only after the other constructor.
        /// </summary>
        public station()
        {
        }

        public station(float p0, float t0, gasProps props, PointF hubPt, PointF shrPt, float blockage, float merVelGrad)
        {
            _p0 = p0;
            _t0 = t0;
            _props = props;

            // Create velocity triangles
            _hub = new span(p0, t0, props, 2f * hubPt.Y, 0.0F);
            _rms = new span(p0, t0, props, 2f * (float)Utils.RMS(hubPt.Y, shrPt.Y), SpanFracRMS(hubPt, shrPt));
            _shr = new span(p0, t0, props, 2f * shrPt.Y, 1f);

            _hubPt = hubPt;
            _shrPt = shrPt;
            _blockage = blockage;
            _merVelGrad = merVelGrad;
        }

        /// <summary>
        /// Calcuate the fractional height of the RMS position on the hub-shr line
        /// </summary>
        private float SpanFracRMS(PointF hubPt, PointF shrPt)
        {
            float rmsMeridionalHeight;

            float rmsY = (float)Utils.RMS(hubPt.Y, shrPt.Y);
            // Equal hub and shroud radii would make the divisor below zero. The RMS radius then
            // equals both, and the X midway between the points is used.
            if (Math.Abs(shrPt.Y - hubPt.Y) < 0.0000000001)
            {
                rmsMeridionalHeight = 0.5f * (hubPt.X + shrPt.X);
            }
            else
            {
                // Interpolates X along the hub-shroud line to where Y equals the RMS radius.
                // Taking Dist as the straight length, hub (0, 0.1) and shroud (0, 0.2) give rmsY =
                // √0.025 ≈ 0.158, X stays 0, and the fraction is about 0.058 / 0.1 = 0.58.
                rmsMeridionalHeight = hubPt.X + ((shrPt.X - hubPt.X) * (hubPt.Y - rmsY) / (hubPt.Y - shrPt.Y));
            }

            return (float)BezierUtils.Dist(hubPt, new PointF(rmsMeridionalHeight, rmsY)) / (float)BezierUtils.Dist(hubPt, shrPt);
        }

        public float P0
        {
            get
            {
                return _p0;
            }
        }

        public float T0
        {
            get
            {
                return _t0;
            }
        }

        public gasProps Props
        {
            get
            {
                return _props;
            }
        }

        public float MerVelGrad
        {
            get
            {
                return _merVelGrad;
            }
        }

        /// <summary>
        /// Evaluate user specified swirl ratio: can be increasing, decreasing or constant between hub and shroud
        /// </summary>
        public float VwRatio
        {
            get
            {
                // Returns Shr.Vw / RMS.Vw (for example 30 / 20 = 1.5). When the RMS swirl is
                // within 1e-10 of zero it returns 0 instead of dividing.
                if (Math.Abs(RMS.Vw) > 1e-10)
                {
                    return Shr.Vw / RMS.Vw;
                }
                else
                {
                    return 0;
                }
            }
        }

        public float Blockage
        {
            get
            {
                return _blockage;
            }
        }

        public PointF HubPt
        {
            get
            {
                return _hubPt;
            }
        }

        public PointF ShrPt
        {
            get
            {
                return _shrPt;
            }
        }

        public float Area
        {
            get
            {
                // Blockage × π(hub Y + shroud Y) × the hub-shroud Dist, which is the side area of
                // a cone frustum with Y as the radius. Hub (0, 0.1), shroud (0, 0.2) and blockage
                // 1 give 1 × π × 0.3 × 0.1 ≈ 0.094.
                return _blockage * (float)BezierUtils.Dist(_hubPt, _shrPt) * (float)Math.PI * (_hubPt.Y + _shrPt.Y);
            }
        }

        public span Hub
        {
            get
            {
                return _hub;
            }
        }

        public span RMS
        {
            get
            {
                return _rms;
            }
        }

        public span Shr
        {
            get
            {
                return _shr;
            }
        }
    }
}
