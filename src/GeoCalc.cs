/*
 * Spherical-Earth helpers for a simulator aircraft's position and heading. They project a point
 * along a bearing, measure horizontal and slant distances in feet, and give rhumb-line and
 * great-circle bearings. They also compute signed turn angles and left/right tests. Three lookup
 * curves turn ground speed into an indicated-airspeed estimate by altitude. Bearings in degrees
 * and in radians live side by side, so callers must match units per method. DistanceCompare reuses
 * distanceFeet to sort locations by horizontal distance from a fixed reference.
 */
using System;
using System.Collections.Generic;

namespace TormeLia {
    class GeoCalc {
        /// <summary>
        /// Computes a destination on a sphere from a start point, an initial bearing and a
        /// distance, using the standard great-circle destination formulas.
        /// </summary>
        public static GeoLocation FindPointAtDistanceFrom(GeoLocation startPoint, double initialBearingDegrees, double distanceMiles) {
            double initialBearingRadians = DegreesToRadians(initialBearingDegrees);
            // Dividing by 3440 turns the distance into a central angle in radians; the feet
            // overload below feeds this with feet divided by Definitions.NmInFeet.
            double distanceRadians = distanceMiles / 3440;

            double sinDistance = Math.Sin(distanceRadians);
            double cosDistance = Math.Cos(distanceRadians);

            double startLat = DegreesToRadians(startPoint.Latitude);
            double startLon = DegreesToRadians(startPoint.Longitude);

            double cosStartLat = Math.Cos(startLat);
            double sinStartLat = Math.Sin(startLat);

            // Destination latitude: asin(sinφ1·cos δ + cosφ1·sin δ·cos θ).
            double endLat = Math.Asin((sinStartLat * cosDistance) 
                               + (cosStartLat * sinDistance * Math.Cos(initialBearingRadians)));

            // Longitude offset uses atan2 so the east/west sign follows the bearing; the new
            // latitude from the previous step is needed here, so the order matters.
            double endLon = startLon + Math.Atan2(Math.Sin(initialBearingRadians) 
                                           * sinDistance * cosStartLat, 
                                             cosDistance - sinStartLat 
                                           * Math.Sin(endLat));

            // Only latitude and longitude change; altitude and flight state are copied from the
            // start point, while Icao, Description, OnRunway and the pen and brush are not carried
            // over.
            return new GeoLocation(RadiansToDegrees(endLat), RadiansToDegrees(endLon), startPoint.Altitude, startPoint.Pitch, startPoint.Bank, startPoint.Heading, startPoint.AirSpeed, startPoint.AltAGL, startPoint.OnGround, startPoint.VerticalSpeed, startPoint.GroundSpeed, startPoint.HoldShort);
        }

        /// <summary>
        /// Here the distance is in feet, and an altitude offset in feet is added to the copied
        /// altitude.
        /// </summary>
        public static GeoLocation FindPointAtDistanceFrom(GeoLocation startPoint, double initialBearingDegrees, double distanceFeet, double altitudeOffsetFeet) {

            GeoLocation newLocation = FindPointAtDistanceFrom(startPoint, initialBearingDegrees, (distanceFeet / Definitions.NmInFeet));
            newLocation.Altitude = newLocation.Altitude + altitudeOffsetFeet;
            return newLocation;
        }

        /// <summary>
        /// Divides ground speed by a factor that grows linearly within each 5000 ft band. Example:
        /// at 7000 ft the factor is 1.09 + 0.02·2 = 1.13, so 300 gives about 265.5.
        /// </summary>
        public static double GetIasFromGsFactor(double groundSpeed, double altitudeFeet) {
            double factor = 1;
            // The first band also takes negative altitudes, which give a factor below 1.
            if (altitudeFeet <= 5000) {
                factor = 1 + (((double)18 / 1000) * (altitudeFeet / 1000));
            }

            if (altitudeFeet > 5000 && altitudeFeet <= 10000) {
                factor = 1.09 + 0.02 * ((altitudeFeet - 5000) / 1000);
            }

            if (altitudeFeet > 10000 && altitudeFeet <= 15000) {
                factor = 1.19 + 0.02 * ((altitudeFeet - 10000) / 1000);
            }

            if (altitudeFeet > 15000 && altitudeFeet <= 20000) {
                factor = 1.29 + 0.022 * ((altitudeFeet - 15000) / 1000);
            }

            if (altitudeFeet > 20000 && altitudeFeet <= 25000) {
                factor = 1.40 + 0.024 * ((altitudeFeet - 20000) / 1000);
            }

            if (altitudeFeet > 25000 && altitudeFeet <= 30000) {
                factor = 1.52 + 0.026000000000000002 * ((altitudeFeet - 25000) / 1000);
            }

            if (altitudeFeet > 30000 && altitudeFeet <= 35000) {
                factor = 1.65 + 0.028000000000000004 * ((altitudeFeet - 30000) / 1000);
            }

            if (altitudeFeet > 35000 && altitudeFeet <= 40000) {
                factor = 1.79 + 0.032 * ((altitudeFeet - 35000) / 1000);
            }

            if (altitudeFeet > 40000 && altitudeFeet <= 45000) {
                factor = 1.95 + 0.04 * ((altitudeFeet - 40000) / 1000);
            }

            if (altitudeFeet > 45000 && altitudeFeet <= 50000) {
                factor = 2.05 + 0.044 * ((altitudeFeet - 40000) / 1000);
            }
            return groundSpeed / factor;
        }

        /// <summary>
        /// Same banded scheme with a different table; each band starts where the previous one ends
        /// (1.08, 1.17, 1.26 … 2.35), so the factor is continuous up to 50000 ft. Example: 7000 ft
        /// gives 1.08 + 0.018·2 = 1.116.
        /// </summary>
        public static double GetIasFromGsDefault(double groundSpeed, double altitudeFeet) {
            double factor = 1;
            if (altitudeFeet <= 5000) {
                factor = 1 + (((double)16 / 1000) * (altitudeFeet / 1000));
            }

            if (altitudeFeet > 5000 && altitudeFeet <= 10000) {
                factor = 1.08 + 0.018 * ((altitudeFeet - 5000) / 1000);
            }

            if (altitudeFeet > 10000 && altitudeFeet <= 15000) {
                factor = 1.17 + 0.018 * ((altitudeFeet - 10000) / 1000);
            }

            if (altitudeFeet > 15000 && altitudeFeet <= 20000) {
                factor = 1.26 + 0.022 * ((altitudeFeet - 15000) / 1000);
            }

            if (altitudeFeet > 20000 && altitudeFeet <= 25000) {
                factor = 1.37 + 0.026000000000000002 * ((altitudeFeet - 20000) / 1000);
            }

            if (altitudeFeet > 25000 && altitudeFeet <= 30000) {
                factor = 1.50 + 0.028000000000000004 * ((altitudeFeet - 25000) / 1000);
            }

            if (altitudeFeet > 30000 && altitudeFeet <= 35000) {
                factor = 1.64 + 0.03 * ((altitudeFeet - 30000) / 1000);
            }

            if (altitudeFeet > 35000 && altitudeFeet <= 40000) {
                factor = 1.79 + 0.046 * ((altitudeFeet - 35000) / 1000);
            }

            if (altitudeFeet > 40000 && altitudeFeet <= 45000) {
                factor = 2.02 + 0.066 * ((altitudeFeet - 40000) / 1000);
            }

            if (altitudeFeet > 45000 && altitudeFeet <= 50000) {
                factor = 2.35 + 0.092 * ((altitudeFeet - 45000) / 1000);
            }
            return groundSpeed / factor;
        }

        /// <summary>
        /// Builds the factor cumulatively instead of from a table. Each passed 5000 ft band adds
        /// its whole increment, and the current band adds increment/5 per 1000 ft, so the curve is
        /// continuous. Increments are 0.1, 0.11, 0.12, 0.14, 0.17, 0.21, 0.26, 0.33, 0.43, 0.58.
        /// Example: 12000 ft gives 1 + 0.1 + 0.11 + 0.024·2 = 1.258.
        /// </summary>
        public static double GetIasFromGsNew(double groundSpeed, double altitudeFeet) {
            double factor = 1;
            double increment = 0.1;

            if (altitudeFeet <= 5000) {
                factor += (increment / 5) * (altitudeFeet / 1000);
                return groundSpeed / factor;
            }

            // Only reached above 5000 ft because of the early return; the early returns make each
            // band's lower bound check redundant.
            factor += (increment);
            increment = increment + 0.01;
            if (altitudeFeet > 5000 && altitudeFeet <= 10000) {
                factor += (increment / 5) * ((altitudeFeet - 5000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.01;
            if (altitudeFeet > 10000 && altitudeFeet <= 15000) {
                factor += (increment / 5) * ((altitudeFeet - 10000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.02;
            if (altitudeFeet > 15000 && altitudeFeet <= 20000) {
                factor += (increment / 5) * ((altitudeFeet - 15000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.03;
            if (altitudeFeet > 20000 && altitudeFeet <= 25000) {
                factor += (increment / 5) * ((altitudeFeet - 20000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.04;
            if (altitudeFeet > 25000 && altitudeFeet <= 30000) {
                factor += (increment / 5) * ((altitudeFeet - 25000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.05;
            if (altitudeFeet > 30000 && altitudeFeet <= 35000) {
                factor += (increment / 5) * ((altitudeFeet - 30000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.07;
            if (altitudeFeet > 35000 && altitudeFeet <= 40000) {
                factor += (increment / 5) * ((altitudeFeet - 35000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.1;
            if (altitudeFeet > 40000 && altitudeFeet <= 45000) {
                factor += (increment / 5) * ((altitudeFeet - 40000) / 1000);
                return groundSpeed / factor;
            }

            factor += (increment);
            increment = increment + 0.15;
            if (altitudeFeet > 45000 && altitudeFeet <= 50000) {
                factor += (increment / 5) * ((altitudeFeet - 45000) / 1000);
            }

            // Above 50000 ft the factor keeps the sum of all passed bands, 2.87.
            return groundSpeed / factor;

        }

        /// <summary>
        /// Horizontal distance only; altitude is ignored.
        /// </summary>
        public static double distanceFeet(GeoLocation loc1, GeoLocation loc2) {
            return distanceFeet(loc1.Latitude, loc1.Longitude, loc2.Latitude, loc2.Longitude);
        }

        /// <summary>
        /// Combines horizontal feet with the raw altitude difference by Pythagoras, so altitude is
        /// treated as feet.
        /// </summary>
        public static double absoluteDistanceFeet(GeoLocation loc1, GeoLocation loc2) {
            double twoDDistance = distanceFeet(loc1.Latitude, loc1.Longitude, loc2.Latitude, loc2.Longitude);
            double altitudeDelta = Math.Abs(loc1.Altitude - loc2.Altitude);

            // a dumb, simple dX distance calculation
            return Math.Sqrt((twoDDistance * twoDDistance) + (altitudeDelta * altitudeDelta));
        }

        /// <summary>
        /// Great-circle distance by the spherical law of cosines, returned in feet.
        /// </summary>
        public static double distanceFeet(double lat1, double lon1, double lat2, double lon2) {

            // if we're checking our distance to ourselves, we're done!
            if (lat1 == lat2 && lon1 == lon2) {
                // Rounding can push the Acos argument just above 1 for identical points, giving
                // NaN, so exact equality returns 0 first.
                return 0;
            }

            double theta = lon1 - lon2;
            double dist = Math.Acos(Math.Sin(DegreesToRadians(lat1)) * Math.Sin(DegreesToRadians(lat2)) + Math.Cos(DegreesToRadians(lat1)) * Math.Cos(DegreesToRadians(lat2)) * Math.Cos(DegreesToRadians(theta)));
            dist = RadiansToDegrees(dist);
            // The central angle in degrees is scaled by 60, then 1.1515, then 5280 to reach feet.
            dist = dist * 60;
            dist = dist * 1.1515;

            // feet
            dist = dist * 5280;
            return (dist);
        }

        public static double degreeBearing(GeoLocation loc1, GeoLocation loc2) {
            return degreeBearing(loc1.Latitude, loc1.Longitude, loc2.Latitude, loc2.Longitude);
        }

        /// <summary>
        /// Rhumb-line (constant-course) bearing in degrees 0–360, using Mercator-stretched latitude
        /// difference rather than the great-circle initial bearing from bearing().
        /// </summary>
        public static double degreeBearing(double lat1, double lon1, double lat2, double lon2) {
            double longDiff = DegreesToRadians(lon2 - lon1);
            // y is the difference of Mercator-projected latitudes, ln(tan(φ/2 + π/4)); latitudes
            // of ±90 make this infinite.
            double y = Math.Log(Math.Tan(DegreesToRadians(lat2) / 2 + Math.PI / 4)
              / Math.Tan(DegreesToRadians(lat1) / 2 + Math.PI / 4));

            // Wraps the longitude difference to the short way across ±180. Example: from 179 to
            // −179 the raw −358° becomes +2°, heading east.
            if (Math.Abs(longDiff) > Math.PI) {
                longDiff = ((longDiff > 0.0) ? -((2.0 * Math.PI) - longDiff)
                                             : (2.0 * Math.PI) + longDiff);
            }

            // Atan2(east, north) gives an angle from north in −π..π, which ToBearing folds into
            // 0–360.
            return ToBearing(System.Math.Atan2(longDiff, y));
        }

        /// <summary>
        /// Degree-based test of whether a bearing lies to the left of a heading. Example: heading
        /// 90 counts bearings below 90 or above 270 as left; heading 270 counts bearings between 90
        /// and 270.
        /// </summary>
        public static bool isLeft(double heading, double bearing) {
            if (heading <= 180) {
                if (bearing < heading) {
                    return true;
                } else {
                    // For headings below 180 the left side wraps past north, so bearings above the
                    // reciprocal also count; at exactly 180 the reciprocal is 0 and only bearings
                    // below 180 count.
                    double reciprocalHeading = heading - 180;
                    if (reciprocalHeading < 0) {
                        reciprocalHeading = reciprocalHeading + 360;
                        if (bearing > reciprocalHeading) {
                            return true;
                        }
                    }
                }
            } else {
                if (bearing < heading && bearing > (heading - 180)) {
                    return true;
                }
            }

            return false;
        }

        // Convert degrees to Radians
        public static double DegreesToRadians(double degrees) {
            return degrees * (Math.PI / 180);
        }

        public static double RadiansToDegrees(double radians) {
            return radians * (180 / Math.PI);
        }

        // Normalize to compass bearing
        public static double ToBearing(double radians) {
            // convert radians to degrees (as bearing: 0...360)
            return (RadiansToDegrees(radians) + 360) % 360;
        }

        /// <summary>
        /// Raw B − A, folded once only when it lies beyond ±360; no shortest-way folding is done.
        /// </summary>
        public static double GetAngleBetween360(double bearingA, double bearingB) {
            double difference = bearingB - bearingA;

            if (difference > 360) {
                difference = difference - 360;
            }
            if (difference < -360) {
                difference = difference + 360;
            }

            return difference;
        }

        /// <summary>
        /// Signed shortest turn from A to B in degrees, positive when turning clockwise. Example: A
        /// = 350, B = 10 gives 20; A = 10, B = 350 gives −20.
        /// </summary>
        public static double GetAngleBetween(double bearingA, double bearingB) {
            double rawDifference = bearingB - bearingA;
            double difference = Math.Abs(bearingB - bearingA);

            if (difference <= 180) {
                // An exact half-turn always comes back as +180, whatever the direction.
                if (difference == 180) {
                    return difference;
                }

                return rawDifference;
            } else {
                if (bearingB > bearingA) {
                    return difference - 360;
                }

                return 360 - difference;
            }
        }

        /// <summary>
        /// Radian counterpart of GetAngleBetween with the same rules, using π and 2π in place of
        /// 180 and 360.
        /// </summary>
        public static double GetAngleBetweenRadians(double angleA, double angleB) {
            double rawDifference = angleB - angleA;
            double difference = Math.Abs(angleB - angleA);

            if (difference <= Math.PI) {
                if (difference == Math.PI) {
                    return difference;
                }

                return rawDifference;
            } else {
                if (angleB > angleA) {
                    return difference - (2 * Math.PI);
                }

                return (2 * Math.PI) - difference;
            }
        }

        /// <summary>
        /// Signed shortest turn in radians, result in (−π, π].
        /// </summary>
        public static double heading_delta(double desired, double current) {
            // Adding 2π before % keeps the dividend positive for inputs in 0..2π, since C# % keeps
            // the dividend's sign. Example: desired 0.1, current 6.2 gives about 0.183.
            double delta_h = (desired - current + (2 * Math.PI)) % (2 * Math.PI);
            return (delta_h > Math.PI) ? delta_h - (2 * Math.PI) : delta_h;
        }

        /// <summary>
        /// Great-circle initial bearing: takes degrees but returns radians in [0, 2π), unlike
        /// degreeBearing.
        /// </summary>
        public static double bearing(double lat1d, double lon1d, double lat2d, double lon2d) {
            double lat1 = deg2rad(lat1d), lon1 = deg2rad(lon1d),
                   lat2 = deg2rad(lat2d), lon2 = deg2rad(lon2d);
            double result = (Math.Atan2(Math.Sin(lon2 - lon1) * Math.Cos(lat2),
                                Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(lon2 - lon1)) + 2 * Math.PI) % (2 * Math.PI);

            return result;
        }

        public static double deg2rad(double deg) {
            return deg * (Math.PI / 180);
        }

        public static double rad2deg(double rad) {
            return rad * (180 / Math.PI);
        }

        /// <summary>
        /// Treats the target as between A and B when the bearings from it to the two points are
        /// more than 170° apart, i.e. nearly opposite. It uses rhumb-line bearings.
        /// </summary>
        public static bool IsBetween(GeoLocation target, GeoLocation pointA, GeoLocation pointB) {
            double firstBearing = degreeBearing(target, pointA);
            double secondBearing = degreeBearing(target, pointB);

            if (Math.Abs(GetAngleBetween(firstBearing, secondBearing)) > 170) {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// IComparer that orders locations by horizontal great-circle distance from a fixed reference,
    /// for use with list sorting; altitude plays no part.
    /// </summary>
    public class DistanceCompare : IComparer<GeoLocation> {
        private GeoLocation refLoc;

        public DistanceCompare(GeoLocation refLoc) {
            this.refLoc = refLoc;
        }

        /// <summary>
        /// Both distances are recomputed on every comparison.
        /// </summary>
        public int Compare(GeoLocation e1, GeoLocation e2) {
            double dist1 = GeoCalc.distanceFeet(refLoc, e1);
            double dist2 = GeoCalc.distanceFeet(refLoc, e2);

            return dist1.CompareTo(dist2);
        }
    }
}
