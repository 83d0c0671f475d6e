/*
 * Renders gauge pages for one panel device onto a fixed 320x240 ARGB canvas and maps hardware
 * button codes to configured event strings. The gauges sit in GaugeList, and currentPage picks the
 * active one through CurrentGauge, which both GetPage and GetButtonPress read. GetPage redraws
 * only when the gauge's Timeout has passed since the last redraw. In every other case it returns
 * the same canvas object untouched, so callers share one bitmap that later calls overwrite.
 * Element values are RPN expressions: their variable names are replaced with numbers from
 * val-numbered fields of the variable struct or from local variables, then the shared parser
 * evaluates them. Text and images are drawn in element order, and images may be rotated, shifted
 * or masked; an 80-pixel label column is added on the left when any button has a name.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using TormeLia.SaitekPanels.XmlConfiguration;

#endregion

namespace TormeLia.SaitekPanels.DirectOutputAPI {
	public class FipDevice {
		#region Data Members

		public string serial = null;
		public IntPtr devPtr = IntPtr.Zero;
		/// <summary>
		/// Index into GaugeList; a negative value makes GetPage return null and CurrentGauge yield
		/// null.
		/// </summary>
		public int currentPage;
		public List<FlightSimGauge> GaugeList;
		/// <summary>
		/// Codes of gauge buttons currently toggled on; each press of a code flips its membership,
		/// and GetButtonPress reports the prior state as wasActive.
		/// </summary>
		private List<uint> activeButtons = new List<uint>();
		/// <summary>
		/// Time of the last full redraw; it starts at the DateTime default, so the first GetPage
		/// call sees a huge elapsed span and redraws.
		/// </summary>
		private DateTime lastPageRefresh;

		public int ledState = 0;
		public bool ledsOn = false;

		/// <summary>
		/// Point size for the button labels drawn by GetPage; nothing in this class assigns it.
		/// </summary>
		public float fontSize;

		/// <summary>
		/// Shared parser used by GetDblValue and GetVisibleValue for expressions that contain
		/// spaces.
		/// </summary>
		private RPNParser rPars = null;

		/// <summary>
		/// The one drawing surface reused by every GetPage call; gr stays bound to it for the
		/// device's lifetime.
		/// </summary>
		private Bitmap canvas;
		private Graphics gr;

		/// <summary>
		/// en-US number formatting used by GetStringValue, so decimal separators do not follow the
		/// machine locale.
		/// </summary>
		public CultureInfo culture;
		public NumberFormatInfo numberFormat;

		const double DegToRad = 0.017453292519943295; // (Math.PI/180.0)

		#endregion

		#region Public Interface

		/// <summary>
		/// Creates the 320x240 32-bit ARGB canvas and an antialiased, high-quality Graphics over
		/// it; the gauge list stays empty until AddGaugeList is called.
		/// </summary>
		public FipDevice(string serial, IntPtr devPtr) {
			this.serial = serial;
			this.devPtr = devPtr;
			GaugeList = new List<FlightSimGauge>();

			rPars = new RPNParser();
			canvas = new Bitmap(320, 240, PixelFormat.Format32bppArgb);
			gr = Graphics.FromImage(canvas);
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			culture = new CultureInfo("en-US");
			numberFormat = culture.NumberFormat;
		}

		/// <summary>
		/// Releases only the Graphics bound to the canvas and ignores any exception from it.
		/// </summary>
		public void Dispose() {
			try {
				gr.Dispose();
			} catch { }
		}

		/// <summary>
		/// Appends to the existing gauges rather than replacing them, so earlier gauges keep their
		/// page indices.
		/// </summary>
		public void AddGaugeList(List<FlightSimGauge> gaugeList) {
			this.GaugeList.AddRange(gaugeList);
		}

		/// <summary>
		/// Codes 32 to 1024 on a gauge with a button list map power-of-two codes to button indices:
		/// 32→0, 64→1, up to 1024→5. Other codes fall back to mouse click areas when the gauge
		/// definition has mouse entries. The method returns null when neither path applies. It
		/// returns a press with no evtStr when the index is past the end of the list.
		/// </summary>
		public ButtonPress GetButtonPress(uint buttonCode) {
			ButtonPress evtStr = new ButtonPress();
			evtStr.buttonCode = buttonCode;
			FlightSimGauge gauge = this.CurrentGauge;
			// The range test admits any code from 32 to 1024; a code no case matches, such as 33,
			// still toggles activeButtons and returns without an event.
			if (this.CurrentGauge != null && this.CurrentGauge.buttons != null && buttonCode >= 32 && buttonCode <= 1024) {
				// its a FSGauge
				if (activeButtons.Contains(buttonCode)) {
					// A second press of the same code: the first press of 64 adds it and reports
					// false, the next removes it and reports true.
					evtStr.wasActive = true;
					activeButtons.Remove(buttonCode);
				} else {
					evtStr.wasActive = false;
					activeButtons.Add(buttonCode);
				}

				// Each case checks the list length, so a gauge with fewer buttons yields a press
				// whose evtStr is left unset.
				switch (buttonCode) {
					case 32:
						if (gauge.buttons.Count > 0) {
							evtStr.evtStr = gauge.buttons[0].Event;
						}
						break;
					case 64:
						if (gauge.buttons.Count > 1) {
							evtStr.evtStr = gauge.buttons[1].Event;
						}
						break;
					case 128:
						if (gauge.buttons.Count > 2) {
							evtStr.evtStr = gauge.buttons[2].Event;
						}
						break;
					case 256:
						if (gauge.buttons.Count > 3) {
							evtStr.evtStr = gauge.buttons[3].Event;
						}
						break;
					case 512:
						if (gauge.buttons.Count > 4) {
							evtStr.evtStr = gauge.buttons[4].Event;
						}
						break;
					case 1024:
						if (gauge.buttons.Count > 5) {
							evtStr.evtStr = gauge.buttons[5].Event;
						}
						break;
				}
				return evtStr;
			} else {
				// Reached for codes outside 32 to 1024, or when the gauge has no button list.
				if (this.CurrentGauge != null && this.CurrentGauge.gaugeDef != null && this.CurrentGauge.gaugeDef.mouses != null) {
					// Collects only the second-level areas, those nested inside each mouse's
					// areas, in document order; the top-level areas are not added.
					List<Area> flatAreas = new List<Area>();
					foreach (Mouse mouse in this.CurrentGauge.gaugeDef.mouses) {
						if (mouse.areas != null) {
							foreach (Area outArea in mouse.areas) {
								if (outArea.areas != null) {
									flatAreas.AddRange(outArea.areas);
								}
							}
						}
					}
					// The code-to-index order is 4→0, 2→1, 16→2, 8→3; any other code leaves evtStr
					// unset.
					switch (buttonCode) {
						case 16:
							if (flatAreas.Count > 2) {
								evtStr.evtStr = flatAreas[2].Click.Event;
							}
							break;
						case 8:
							if (flatAreas.Count > 3) {
								evtStr.evtStr = flatAreas[3].Click.Event;
							}
							break;
						case 4:
							if (flatAreas.Count > 0) {
								evtStr.evtStr = flatAreas[0].Click.Event;
							}
							break;
						case 2:
							if (flatAreas.Count > 1) {
								evtStr.evtStr = flatAreas[1].Click.Event;
							}
							break;
					}
					return evtStr;
				}
			}
			// Reached when there is no current gauge, or it has neither a usable button path nor
			// mouse definitions.
			return null;
		}

		/// <summary>
		/// Returns null only for a negative page; in every other case it returns the shared canvas.
		/// Any exception while drawing is swallowed, so a partly drawn frame can be returned.
		/// </summary>
		public System.Drawing.Bitmap GetPage(FIPHandler.variableDataStruct sus, Dictionary<string, int> variableList) {
			if (currentPage < 0) {
				return null;
			}
			try {
				FlightSimGauge gauge = CurrentGauge;
				if (gauge != null && gauge.gaugeDef != null) {
					float leftOffset = 0;
					// The 80-pixel left column is reserved only if at least one button has a
					// non-blank name; every element's X is then shifted right by it.
					if (gauge.buttons != null && gauge.buttons.Count > 0) {
						foreach (FlightSimGaugeButton button in gauge.buttons) {
							if (button.Name != null && button.Name.Trim().Length > 0) {
								leftOffset = 80;
								break;
							}
						}
					}
					GaugeDefinition gaugeDef = gauge.gaugeDef;
					// Throttle: when no more than gauge.Timeout milliseconds have passed since the
					// last redraw, nothing is drawn and the previous frame is returned.
					TimeSpan span = new TimeSpan(DateTime.Now.Ticks - lastPageRefresh.Ticks);
					if (span.TotalMilliseconds > gauge.Timeout) {
						lastPageRefresh = DateTime.Now;
						gr.Clear(Color.Black);

						if (gaugeDef.background != null) {
							Bitmap img = ImageManager.Instance.GetImage(IMAGE_REQUESTER.HARDWARE_FIP, gaugeDef.background.Name);
							gr.DrawImage(img, leftOffset, 0, img.Width, img.Height);
						}
						if (gaugeDef.elements != null) {
							foreach (Element element in gaugeDef.elements) {
								// Elements without a Visible expression are always drawn; the
								// others only when it evaluates to non-zero.
								if (element.Visible == null || GetVisibleValue(sus, element.Visible.Value, variableList)) {
									float left = 0;
									float top = 0;
									if (element.Position != null) {
										left = element.Position.X;
										top = element.Position.Y;
									}
									left += leftOffset;

									if (element.GaugeText != null) {
										#region gauge text

										string s = this.GetStringValue(sus, element.GaugeText.Value, variableList);
										string strColor = "#000000";
										// The default colour is black; a FontColor written as
										// 0xRRGGBB becomes #RRGGBB, which ColorTranslator.FromHtml
										// accepts.
										if (element.GaugeText.FontColor != null && element.GaugeText.FontColor.Length > 0) {
											strColor = element.GaugeText.FontColor.Replace("0x", "#");
										}

										Brush brush = new SolidBrush(ColorTranslator.FromHtml(strColor));
										if (element.GaugeText.Bold) {
											// FontHeight times 11.25/15 (0.75) gives the point
											// size, and the text is raised by the same 0.75 x
											// height. For example, a FontHeight of 20 draws
											// 15-point text 15 pixels above Y.
											gr.DrawString(s, new Font(element.GaugeText.FontFace, Convert.ToSingle((element.GaugeText.FontHeight * 11.25) / 15), System.Drawing.FontStyle.Bold), brush, left, Convert.ToSingle(top - element.GaugeText.FontHeight * 0.75));
										} else {
											gr.DrawString(s, new Font(element.GaugeText.FontFace, Convert.ToSingle((element.GaugeText.FontHeight * 11.25) / 15)), brush, left, Convert.ToSingle(top - element.GaugeText.FontHeight * 0.75));
										}
										#endregion
									}

									if (element.Image != null) {
										#region gauge image

										// cachedImg keeps the bitmap from ImageManager, so that
										// only derived copies (rotated or masked) are disposed
										// later.
										Bitmap bitImg = ImageManager.Instance.GetImage(IMAGE_REQUESTER.HARDWARE_FIP, element.Image.Name);
										Bitmap cachedImg = bitImg;
										// The direction the unrotated artwork points: north is
										// (0,1) and south is (0,-1), and any other text leaves
										// east.
										Vector imgDir = new Vector(1, 0); // east pointing
										if (element.Image.PointsTo != null) {
											if (element.Image.PointsTo.ToLower().Equals("east")) {
												imgDir = new Vector(1, 0);
											}
											if (element.Image.PointsTo.ToLower().Equals("north")) {
												imgDir = new Vector(0, 1);
											}
											if (element.Image.PointsTo.ToLower().Equals("south")) {
												imgDir = new Vector(0, -1);
											}
											if (element.Image.PointsTo.ToLower().Equals("west")) {
												imgDir = new Vector(-1, 0);
											}
										} else {
											if (element.Image.Width > element.Image.Height) {
												imgDir = new Vector(1, 0);
											}
										}

										// An Axis PointsTo overrides the image's own PointsTo.
										if (element.Image.Axis != null) {
											if (element.Image.Axis.PointsTo != null) {
												if (element.Image.Axis.PointsTo.ToLower().Equals("east")) {
													imgDir = new Vector(1, 0);
												}
												if (element.Image.Axis.PointsTo.ToLower().Equals("north")) {
													imgDir = new Vector(0, 1);
												}
												if (element.Image.Axis.PointsTo.ToLower().Equals("south")) {
													imgDir = new Vector(0, -1);
												}
												if (element.Image.Axis.PointsTo.ToLower().Equals("west")) {
													imgDir = new Vector(-1, 0);
												}
											}

											if (element.Rotate == null) { // no center if we are rotated
												// Without rotation, the top-left corner moves back
												// by the axis offset so that the axis point sits at
												// the element position.
												left -= element.Image.Axis.X;
												top -= element.Image.Axis.Y;
											}

										}

										double attangle = 0;
										if (element.Rotate != null) {
											// The validated value is fed directly to Cos and Sin
											// as radians to form the default direction, which a
											// nonlinearity table may replace.
											double angle = GetDblValue(sus, element.Rotate.Value, variableList);
											angle = element.Rotate.Value.Validate(angle);
											Vector dirAngle = new Vector(Math.Cos(angle), Math.Sin(angle));
											// A nonlinearity on Rotate takes precedence over one
											// on the Image.
											TormeLia.SaitekPanels.XmlConfiguration.Nonlinearity nl = element.Rotate.nonLinearity;

											if (nl == null) {
												nl = element.Image.nonLinearity;
											}

											// The table maps value intervals to directions. The
											// search starts at the item whose Value is 0 and walks
											// upward for non-negative values and downward for
											// negative ones.
											if (nl != null) {
												#region non linear code


												if (nl.items != null && nl.items.Count > 0) {
													nl.SortItemsByValue();
													if (nl.items.Count > 1) {
														int offsetI = 0;
														for (int i = 0; i < nl.items.Count; i++) {
															// If no item has Value exactly 0, offsetI stays 0
															// and the upward walk starts at the bottom of the
															// table.
															if (nl.items[i].Value == 0) {
																offsetI = i;
																break;
															}
														}
														if (angle >= 0) {
															for (int i = offsetI + 1; i < nl.items.Count; i++) {
																double d1 = nl.items[i - 1].Value;
																double d2 = nl.items[i].Value;
																// Matches the interval that holds the value; on the
																// last interval it also takes any larger value,
																// which then extrapolates past the last item.
																if ((angle >= d1 && angle <= d2) || (angle >= d2 && i == (nl.items.Count - 1))) {
																	if (!nl.items[i].IsDegrees) {
																		// Point items: each X,Y is taken relative to the
																		// element position, and v1 is turned by that
																		// fraction of the angle between v1 and v2. For
																		// example, values 0 and 100 at points 90° apart and
																		// a value of 50 turn v1 by 45°.
																		Vector v1 = new Vector(nl.items[i - 1].X - element.Position.X, nl.items[i - 1].Y - element.Position.Y);
																		Vector v2 = new Vector(nl.items[i].X - element.Position.X, nl.items[i].Y - element.Position.Y);
																		double angBetw = GeoCalc.DegreesToRadians(Vector.AngleBetween(v1, v2));
																		double valueBetw = d2 - d1;
																		double percent = (angle - d1) / valueBetw;

																		dirAngle = RotateRadians(v1, (percent) * angBetw);
																		break;
																	} else {
																		if (nl.items[i].IsDegrees) {
																			// Degree items interpolate the degrees, and deg2
																			// gets 360 added when it is smaller so the sweep
																			// goes the positive way. For example, 350° to 10°
																			// becomes 350 to 370, and a halfway value gives
																			// 360°.
																			double valueDiff = nl.items[i].Value - nl.items[i - 1].Value;
																			double deg1 = nl.items[i - 1].degrees;
																			double deg2 = nl.items[i].degrees;
																			if (deg2 < deg1) {
																				deg2 += 360;
																			}
																			double degDiff = deg2 - deg1;
																			double percent = (angle - d1) / valueDiff;
																			double cAngle = GeoCalc.DegreesToRadians(nl.items[i - 1].degrees + (percent * degDiff));
																			// we don't know the center so just make it big
																			dirAngle = new Vector(Math.Cos(cAngle) * 5, Math.Sin(cAngle) * 5);
																			break;
																		}
																	}
																}
															}
														} else {
															// Negative values walk down from the zero item; on
															// the lowest interval, values below the table
															// extrapolate past the first item.
															for (int i = offsetI; i > 0; i--) {
																double d1 = nl.items[i - 1].Value;
																double d2 = nl.items[i].Value;
																if ((angle >= d1 && angle <= d2) || (angle <= d1 && i == 1)) {
																	if (!nl.items[i].IsDegrees) {
																		Vector v1 = new Vector(nl.items[i - 1].X - element.Position.X, nl.items[i - 1].Y - element.Position.Y);
																		Vector v2 = new Vector(nl.items[i].X - element.Position.X, nl.items[i].Y - element.Position.Y);
																		// Here the turn starts from v2, the item nearer
																		// zero, toward v1, by the fraction |value - d2| of
																		// the interval.
																		double angBetw = GeoCalc.DegreesToRadians(Vector.AngleBetween(v2, v1));
																		double valueBetw = d2 - d1;
																		double percent = Math.Abs(angle - d2) / valueBetw;

																		dirAngle = RotateRadians(v2, (percent) * angBetw);
																		break;
																	} else {
																		if (nl.items[i].IsDegrees) {
																			double valueDiff = nl.items[i].Value - nl.items[i - 1].Value;
																			double deg1 = nl.items[i - 1].degrees;
																			double deg2 = nl.items[i].degrees;
																			if (deg2 < deg1) {
																				deg2 += 360;
																			}
																			double degDiff = deg2 - deg1;
																			double percent = (angle - d1) / valueDiff;
																			double cAngle = GeoCalc.DegreesToRadians(nl.items[i - 1].degrees + (percent * degDiff));
																			dirAngle = new Vector(Math.Cos(cAngle) * 5, Math.Sin(cAngle) * 5);
																			break;
																		}
																	}
																}
															}
														}
													}
												}
												#endregion
											}
											// AngleBetween gives the signed angle in degrees from
											// the artwork direction to the computed one; attangle
											// keeps it for the shift step.
											angle = Vector.AngleBetween(imgDir, dirAngle);
											attangle = angle;
											// With upsizeOk false and clipOk true, the rotated
											// copy keeps the source size, so corners are clipped.
											bitImg = RotateImage(bitImg, angle, false, true, System.Drawing.Color.Black);
											// Rotated images are centred on the element position,
											// using integer halves of the width and height.
											left -= bitImg.Width / 2;
											top -= bitImg.Height / 2;
										}



										// The mask crops a window of the mask's size out of the
										// possibly rotated image; Shift moves that window through
										// the table instead of moving the image.
										if (element.MaskImage != null) {
											int mOffX = 0;
											int mOffY = 0;
											if (element.Shift != null) {
												double val = GetDblValue(sus, element.Shift.Value, variableList);

												val = element.Shift.Value.Validate(val);
												TormeLia.SaitekPanels.XmlConfiguration.Nonlinearity nl = element.Shift.nonLinearity;

												if (nl == null) {
													nl = element.Image.nonLinearity;
												}

												if (nl != null) {
													#region non linear code

													if (nl.items != null && nl.items.Count > 0) {
														for (int i = 1; i < nl.items.Count; i++) {
															double d1 = nl.items[i - 1].Value;
															double d2 = nl.items[i].Value;
															// Either order of adjacent Values is accepted, so
															// tables may ascend or descend; a value outside
															// every interval leaves the offset at 0.
															if ((val >= d1 && val <= d2) || (val >= d2 && val <= d1)) {
																double valueDiff = nl.items[i].Value - nl.items[i - 1].Value;
																double xDiff = nl.items[i].X - nl.items[i - 1].X;
																double yDiff = nl.items[i].Y - nl.items[i - 1].Y;
																// Linear interpolation: items (value 0, Y 0) and
																// (value 100, Y 200) with a value of 25 give a Y
																// offset of 50.
																double percent = Math.Abs((val - d1) / valueDiff);
																mOffX = Convert.ToInt32(nl.items[i - 1].X + (percent * xDiff));
																mOffY = Convert.ToInt32(nl.items[i - 1].Y + (percent * yDiff));
																break;
															}
														}
													}
													#endregion
												}
											}
											// The mask axis X adds to the window offset while the
											// axis Y is subtracted from it.
											if (element.MaskImage.Axis != null) {
												mOffX = mOffX + Convert.ToInt32(element.MaskImage.Axis.X);
												mOffY = mOffY - Convert.ToInt32(element.MaskImage.Axis.Y);
											}
											// The masked copy replaces bitImg; a rotated
											// intermediate is disposed, but the manager's original
											// is kept.
											Bitmap maskedImg = MaskImage(bitImg, mOffX, mOffY, element.MaskImage);
											if (bitImg != cachedImg) {
												bitImg.Dispose();
											}
											bitImg = maskedImg;

										} else { // image or image and rotate

											int moveX = 0;
											int moveY = 0;
											if (element.Shift != null) {
												double val = GetDblValue(sus, element.Shift.Value, variableList);
												val = element.Shift.Value.Validate(val);
												// Each non-zero scale multiplies the value, so with
												// both set, 10 with scales 2 and 3 becomes 60.
												if (element.Shift.Scale != null) {
													if (element.Shift.Scale.X != 0) {
														val = val * element.Shift.Scale.X;
													}
													if (element.Shift.Scale.Y != 0) {
														val = val * element.Shift.Scale.Y;
													}
												}
												TormeLia.SaitekPanels.XmlConfiguration.Nonlinearity nl = element.Shift.nonLinearity;

												if (nl == null) {
													nl = element.Image.nonLinearity;
												}

												if (nl != null) {
													#region non linear code

													if (nl.items != null && nl.items.Count > 0) {
														for (int i = 1; i < nl.items.Count; i++) {
															double d1 = nl.items[i - 1].Value;
															double d2 = nl.items[i].Value;
															if ((val >= d1 && val <= d2) || (val >= d2 && val <= d1)) {
																double valueDiff = nl.items[i].Value - nl.items[i - 1].Value;
																double xDiff = nl.items[i].X - nl.items[i - 1].X;
																double yDiff = nl.items[i].Y - nl.items[i - 1].Y;
																double percent = Math.Abs((val - d1) / valueDiff);
																moveX = Convert.ToInt32(nl.items[i - 1].X + (percent * xDiff));
																moveY = Convert.ToInt32(nl.items[i - 1].Y + (percent * yDiff));
																break;
															}
														}
													} else {
														// An empty table, or no table at all, moves both
														// axes by the rounded value.
														moveX = Convert.ToInt32(val);
														moveY = Convert.ToInt32(val);
													}
													#endregion
												} else {
													moveX = Convert.ToInt32(val);
													moveY = Convert.ToInt32(val);
												}
												// A zero scale on an axis cancels the move on that
												// axis.
												if (element.Shift.Scale != null) {
													if (element.Shift.Scale.X == 0) {
														moveX = 0;
													}
													if (element.Shift.Scale.Y == 0) {
														moveY = 0;
													}
												}


												// Unrotated images are offset directly; rotated ones
												// move along their rotated direction.
												if (element.Rotate == null) {
													left += moveX;
													top += moveY;
												} else {
													// AngleBetween returned degrees, so the angle is
													// converted before Sin and Cos.
													attangle = GeoCalc.DegreesToRadians(attangle);
													// The move uses moveX when it is non-zero and moveY
													// otherwise; an X-only shift turns the direction
													// back a quarter turn so it moves sideways.
													float aVal = moveX != 0 ? moveX : moveY;

													if (moveX != 0 && moveY == 0) {
														attangle -= Math.PI / 2;
													}
													// At zero rotation, a Y shift of 10 moves the image
													// up 10 pixels, and an X-only shift of 10 moves it
													// left 10 pixels.
													float mV = Convert.ToSingle(Math.Sin(attangle) * aVal);
													float mH = Convert.ToSingle(Math.Cos(attangle) * aVal);
													left += mV;
													top -= (mH);
												}
											}

										} // image and/or rotate

										// A drawing failure for one element is ignored so the rest
										// of the page still renders.
										try {
											gr.DrawImage(bitImg, left, top, bitImg.Width, bitImg.Height);
										} catch { }
										if (bitImg != cachedImg) {
											bitImg.Dispose();
										}

										#endregion
									}
								}
							}
						}
						// Blanks the label column after the elements, so anything overlapping it
						// is covered before the labels are drawn.
						gr.FillRectangle(Brushes.Black, 0, 0, leftOffset, 240);

						foreach (FlightSimGaugeButton button in gauge.buttons) {
							// Labels are placed by Id in 42-pixel steps: Id 1 at y=3 and Id 2 at
							// y=45.
							gr.DrawString(button.Name, new Font("Arial Narrow", fontSize), Brushes.White, 0, 3 + ((button.Id - 1) * 42));
						}
						gr.Flush();
					}
				}
			} catch { }
			return canvas;
		}

		/// <summary>
		/// Standard 2-D rotation matrix: (1,0) turned by π/2 gives (0,1).
		/// </summary>
		private Vector RotateRadians(Vector v, double radians) {
			double cos = Math.Cos(radians);
			double sin = Math.Sin(radians);
			return new Vector(cos * v.X - sin * v.Y, sin * v.X + cos * v.Y);
		}

		/// <summary>
		/// Copies a w x h window starting at (offsetX, offsety) from source into a new ARGB bitmap,
		/// where w and h are the smaller of the mask and source sizes. Only the mask's size is
		/// used, not its pixels. The caller owns the result.
		/// </summary>
		public System.Drawing.Bitmap MaskImage(System.Drawing.Bitmap source, int offsetX, int offsety, TormeLia.SaitekPanels.XmlConfiguration.Image mask) {
			int w = mask.Width < source.Width ? mask.Width : source.Width;
			int h = mask.Height < source.Height ? mask.Height : source.Height;
			Bitmap retval = new Bitmap(w, h, PixelFormat.Format32bppArgb);
			retval.SetResolution(source.HorizontalResolution, source.VerticalResolution);
			Rectangle cloneRect = new Rectangle(offsetX, offsety, w, h);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(retval)) {
				g.DrawImage(source, 0, 0, cloneRect, System.Drawing.GraphicsUnit.Pixel);
				g.Flush();
				return retval;
			}
		}
		#endregion

		#region Private Interface

		/// <summary>
		/// The gauge at currentPage, or null when the index falls outside GaugeList.
		/// </summary>
		public FlightSimGauge CurrentGauge {
			get {
				try {
					if (currentPage >= 0 && currentPage < GaugeList.Count) {
						return GaugeList[currentPage];
					}
				} catch { }
				return null;
			}
		}

		/// <summary>
		/// Evaluates by text substitution: each listed name is replaced in the RPN string by its
		/// value. A string that still contains a space goes to the parser; otherwise it is parsed
		/// as one number, and 0 is returned if that fails. Names starting with "(L:" come from
		/// MainWindow.LocalVariables, preferring the string form. All other names must be keys in
		/// variableList.
		/// </summary>
		private double GetDblValue(FIPHandler.variableDataStruct sus, Value val, Dictionary<string, int> variableList) {
			double retval = 0;
			string strRPN = val.RPN;
			foreach (string str in val.variablesInRPN) {
				if (str.StartsWith("(L:")) {
					if (MainWindow.LocalVariables.TryGetValue(str, out LVarValue local)) {
						if (local.strVal != null) {
							strRPN = strRPN.Replace(str, local.strVal);
						} else {
							strRPN = strRPN.Replace(str, local.dVal.ToString(CultureInfo.InvariantCulture));
						}
					}
				} else {

					int i = variableList[str];
					// An index of 3 reads field val3 by reflection, and the cast requires that
					// field to hold a double.
					FieldInfo fi = typeof(FIPHandler.variableDataStruct).GetField("val" + i.ToString());
					if (fi != null) {
						object val24 = fi.GetValue(sus);
						if (val24 != null) {
							// The invariant culture keeps "." as the decimal separator, so the
							// parser sees 1.5 rather than 1,5.
							strRPN = strRPN.Replace(str, ((double)val24).ToString(CultureInfo.InvariantCulture));
						}
					}
				}
			}

			// A lone token, with no inner space after trimming, is parsed directly as a number.
			if (strRPN.Trim().Contains(" ")) {
				retval = rPars.Parse(strRPN);
			} else {
				try {
					retval = double.Parse(strRPN, CultureInfo.InvariantCulture);
				} catch { }
			}
			return retval;
		}

		/// <summary>
		/// Only string-typed locals (names starting with "(L:" and containing ", String") are
		/// substituted first. Then each %expr%!fmt! segment is evaluated with GetDblValue and
		/// formatted, and the literal text between segments is copied.
		/// </summary>
		private string GetStringValue(FIPHandler.variableDataStruct sus, Value val, Dictionary<string, int> variableList) {
			string strRPN = val.RPN;

			foreach (string str in val.variablesInRPN) {
				LVarValue local;
				if (str.StartsWith("(L:") && str.Contains(", String") &&  MainWindow.LocalVariables.TryGetValue(str, out local)) {
					if (local.strVal != null) {
						strRPN = strRPN.Replace(str, local.strVal);
					}
				}
			}


			string retval = "";

			// Trace of "HDG %(A:H)%!03d!" with value 7: "HDG " is copied and "(A:H)" is evaluated.
			// The format is "03d", which becomes D3 and yields "HDG 007".
			int offset = strRPN.IndexOf('%');
			int offsetCopied = 0;
			while (offset >= 0) {
				if (offset - offsetCopied > 0) {
					retval = retval + strRPN.Substring(offsetCopied, offset - offsetCopied);
				}

				int offset2 = strRPN.IndexOf("%!", offset);
				if (offset2 > offset) {
					Value valTemp = new Value();
					valTemp.variablesInRPN = val.variablesInRPN;
					valTemp.RPN = strRPN.Substring(offset + 1, offset2 - offset - 1);
					double doubleVal = this.GetDblValue(sus, valTemp, variableList);
					// The format code runs from just after %! up to the next "!".
					string stringFormat = strRPN.Substring(offset2 + 2, strRPN.IndexOf('!', offset2 + 2) - offset2 - 2);
					try 
					{
						// A zero-led code such as 05.1f builds {0,5:00000.0}, so 3.14 prints as
						// 00003.1.
						if (stringFormat.EndsWith("f")) {
							string cStringFormat = stringFormat.Substring(0, stringFormat.Length - 1);							
							if (cStringFormat.Length>=2 && cStringFormat[0] == '0' && cStringFormat[1] != '.') { // there is a decimal somewhere after this char
								cStringFormat = cStringFormat.Substring(1);
								string[]  cStringFormat2 = cStringFormat.Split(new char[] { '.'});
								if (cStringFormat2.Length == 2) {
									string fullFormat = "{0," + cStringFormat2[0] + ":";
									for (int i = 0; i < int.Parse(cStringFormat2[0]); i++) {
										fullFormat += "0";
									}
									fullFormat += ".";
									for (int i = 0; i < int.Parse(cStringFormat2[1]); i++) {
										fullFormat += "0";
									}
									fullFormat += "}";
									retval += String.Format(numberFormat, fullFormat, doubleVal);
								}
							} else {
								// A code such as 5.1f builds {0,5:###.0}, so 3.14 prints as "
								// 3.1". A code shorter than two characters throws here and appends
								// nothing.
								if (cStringFormat[1] != '.') {
									cStringFormat = cStringFormat.Substring(1);
								}
								string[] cStringFormat2 = cStringFormat.Split(new char[] { '.' });
								if (cStringFormat2.Length == 2) {
									string fullFormat = "{0," + cStringFormat2[0] + ":###.";
									for (int i = 0; i < int.Parse(cStringFormat2[1]); i++) {
										fullFormat += "0";
									}
									fullFormat += "}";
									retval += String.Format(numberFormat, fullFormat, doubleVal);
								}
							}
						}
						// The "d" codes drop one leading zero and pad with D: a value of 7 with
						// 03d gives 007.
						if (stringFormat.EndsWith("d")) {
							string cStringFormat = stringFormat.Substring(0, stringFormat.Length - 1);
							if (cStringFormat.StartsWith("0")) {
								cStringFormat = cStringFormat.Substring(1);
							}

							retval += Convert.ToInt32(doubleVal).ToString("D" + cStringFormat, numberFormat);
						}
					} catch { }
					// Skips the closing "%!", the format text and its closing "!".
					offsetCopied = offset2 + 3 + stringFormat.Length;
				} else {
					// A % with no later "%!" is kept as a literal %.
					retval = retval + "%";
					offsetCopied = offset + 1;
				}
				if (offsetCopied < strRPN.Length) {
					offset = strRPN.IndexOf('%', offsetCopied);
				} else {
					offset = -1;
				}
			}
			if (offsetCopied < strRPN.Length) {
				retval = retval + strRPN.Substring(offsetCopied);
			}
			// When nothing was formatted, the RPN text with string variables substituted is shown.
			if (retval.Length == 0) {
				retval = strRPN;
			}
			return retval;
		}

		/// <summary>
		/// Returns a new bitmap that the caller must dispose, rotated about its centre; an angle of
		/// 0 returns a clone. With upsizeOk the canvas grows to fit the rotation. With neither flag
		/// set the image is shrunk to the original size. With only clipOk set, as GetPage uses, the
		/// size is kept and the corners are clipped.
		/// </summary>
		public System.Drawing.Bitmap RotateImage(System.Drawing.Bitmap inputImage, double angleDegrees, bool upsizeOk, bool clipOk, System.Drawing.Color backgroundColor) {
			if (angleDegrees == 0) {
				return (Bitmap)inputImage.Clone();
			}

			int SourceImageWidth = inputImage.Width;
			int SourceImageHeight = inputImage.Height;
			int DestWidth = SourceImageWidth;
			int DestHeight = SourceImageHeight;
			float DestSizeMultiplier = 1;

			// If upsizing or clipping, adjust the destination width and height 
			if (upsizeOk || !clipOk) {
				double angleRadians = angleDegrees * System.Math.PI / 180;
				double cos = System.Math.Abs(System.Math.Cos(angleRadians));
				double sin = System.Math.Abs(System.Math.Sin(angleRadians));
				// Bounding box of the rotated rectangle: 100x50 at 90° gives 50x100, and at 45°
				// about 106x106.
				DestWidth = (int)System.Math.Round((double)SourceImageWidth * cos + (double)SourceImageHeight * sin);
				DestHeight = (int)System.Math.Round((double)SourceImageWidth * sin + (double)SourceImageHeight * cos);
			}

			// If not upsizing (whether clipping or not) make sure we're not increasing the image size,
			// while maintaining the aspect ratio.
			if (!upsizeOk && !clipOk) {
				// Scale to fit the rotated box back in the original: 100x50 at 90° gives
				// min(100/50, 50/100) = 0.5.
				DestSizeMultiplier = System.Math.Min((float)SourceImageWidth / DestWidth, (float)SourceImageHeight / DestHeight);
				DestWidth = SourceImageWidth;
				DestHeight = SourceImageHeight;
			}

			// Create a new image object.
			Bitmap retval = new Bitmap(DestWidth, DestHeight, PixelFormat.Format32bppArgb);


			retval.SetResolution(inputImage.HorizontalResolution, inputImage.VerticalResolution);
			using (Graphics g = Graphics.FromImage(retval)) {
				// Modify the behavior of the Graphics.DrawImage() operation so 
				//   we get decent quality: http://support.microsoft.com/kb/275366
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;

				// Rendering a rotated bitmap to another bitmap will result in having background
				// pixels that were not in the original image appears around the outside edge of the
				// image. The only way around it is to make those background pixels transparent, 
				// which means you need to return an ARGB pixel format so the alpha channel is
				// preserved.
				if (backgroundColor != System.Drawing.Color.Transparent) {
					g.Clear(backgroundColor);
				}



				// Set up rotation and scaling
				g.TranslateTransform((float)DestWidth / 2, (float)DestHeight / 2);
				if (DestSizeMultiplier != 1) {
					g.ScaleTransform(DestSizeMultiplier, DestSizeMultiplier);
				}
				g.RotateTransform(Convert.ToSingle(angleDegrees));
				g.TranslateTransform(-(float)SourceImageWidth / 2, -(float)SourceImageHeight / 2);

				// Draw the image onto the object
				g.DrawImage(inputImage, 0, 0);
				// Every pure black pixel becomes transparent, including the cleared background and
				// any black in the artwork.
				retval.MakeTransparent(Color.Black);
				return retval;
			}
		}

		/// <summary>
		/// Appends " if{ 1 } els{ 0 }" so the parser returns 1 or 0, and any non-zero result counts
		/// as visible. Unlike GetDblValue, every name is read from variableList and the struct, and
		/// local variables are not consulted.
		/// </summary>
		private bool GetVisibleValue(FIPHandler.variableDataStruct sus, Value val, Dictionary<string, int> variableList) {
			double retval = 0;
			string strRPN = val.RPN;
			strRPN = strRPN + " if{ 1 } els{ 0 }";
			foreach (string str in val.variablesInRPN) {
				int i = variableList[str];
				FieldInfo fi = typeof(FIPHandler.variableDataStruct).GetField("val" + i.ToString());
				if (fi != null) {
					object val24 = fi.GetValue(sus);
					if (val24 != null) {
						strRPN = strRPN.Replace(str, ((double)val24).ToString(CultureInfo.InvariantCulture));
					}
				}
			}

			// The appended suffix contains spaces, so this test holds and rPars.Parse evaluates
			// the expression.
			if (strRPN.Trim().Contains(" ")) {
				retval = rPars.Parse(strRPN);
			} else {
				try {
					retval = double.Parse(strRPN, CultureInfo.InvariantCulture);
				} catch { }
			}
			if (retval != 0) {
				return true;
			}
			return false;
		}
		#endregion
	}
}
