/*
 * Checks the wave views by drawing them and counting dark or red pixels in snapshots. It also
 * clicks at computed positions and reads back the depth, section and first arrival each click
 * sets. Each test builds a Views with an argument of 0, 1 or 2 and works through the views it
 * exposes (Waves, Points, Analyser, Map, Table) and their shared controller Ctrl. Several tests
 * change the controller's data or UIParam in place and then take a fresh snapshot, so the drawing
 * is judged against the changed state. Private members are reached through Views.Get by field
 * name, so a renamed field fails at the lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenmeTia.sdtWave;
using Xunit;

namespace FenmeTia.Tests
{
    public class WaveViewTests
    {
        [Fact]
        public void EachViewDrawsTheOpenFile()
        {
            using (var v = new Views(0))
            {
                // The four sections of the test file give four wave list panels, and each must
                // draw ink both in its graph and in its left ruler.
                var list = Views.Get<List<SDTListWave>>(v.Waves, "_listWavelist");
                Assert.Equal(4, list.Count);
                Assert.InRange(Views.Count(Views.Snap(Views.Get<PictureBox>(list[0], "sdtPotGraph")), Views.Dark), 500, int.MaxValue);
                Assert.InRange(Views.Count(Views.Snap(Views.Get<PictureBox>(list[0], "sdtPotLeft")), Views.Dark), 20, int.MaxValue);

                // The point view for section 1 draws its trace in dark and its first-arrival
                // marker in red.
                var point = Views.Get<List<SDTPointWave>>(v.Points, "_pointWavelist")[1];
                var graph = Views.Snap(Views.Get<PictureBox>(point, "sdtPotGraph"));
                Assert.InRange(Views.Count(graph, Views.Dark), 200, int.MaxValue);
                Assert.InRange(Views.Count(graph, Views.Red), 50, int.MaxValue);

                var curve = Views.Get<List<SDTAnalyserCurve>>(v.Analyser, "_imageCurvelist")[2];
                Assert.InRange(Views.Count(Views.Snap(Views.Get<PictureBox>(curve, "sdtPotCurve")), Views.Dark), 100, int.MaxValue);
                var hdv = Views.Get<SDTAnalyserHDV>(v.Analyser, "_imageHDV");
                Assert.InRange(Views.Count(Views.Snap(Views.Get<PictureBox>(hdv, "sdtPotHDV")), Views.Dark), 100, int.MaxValue);
            }
            using (var v = new Views(2))
            {
                // One image map per section, each with dark data and red marks.
                var maps = Views.Get<List<SDTImageMap>>(v.Map, "_imageMaplist");
                Assert.Equal(4, maps.Count);
                foreach (var map in maps)
                {
                    var bmp = Views.Snap(map);
                    Assert.InRange(Views.Count(bmp, Views.Dark), 1000, int.MaxValue);
                    Assert.InRange(Views.Count(bmp, Views.Red), 100, int.MaxValue);
                }
            }
            using (var v = new Views(1))
            {
                var grid = Views.Get<DataGridView>(v.Table, "dataGridViewEx");
                // There is one grid row per point of the test file. Row 4 shows its depth as 0.50
                // with two decimals, and the six cells after the depth must all hold a value.
                Assert.Equal(SdtFiles.Points, grid.Rows.Count);
                var row = grid.Rows[4].Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString()).ToArray();
                Assert.Equal("0.50", row[1]);
                Assert.Equal(8, row.Length);
                Assert.All(row.Skip(2), s => Assert.False(string.IsNullOrEmpty(s)));
            }
        }

        [Fact]
        public void ClickingADepthSelectsItInEveryView()
        {
            using (var v = new Views(2))
            {
                AnaInfo got = null;
                v.Map.MouseClickEvent += (s, e) => got = e.EvtInfo;
                var map = Views.Get<List<SDTImageMap>>(v.Map, "_imageMaplist")[1];
                // The map's depth area starts 20 px down, so halfway through the rest of the
                // height is depth 0.5, reported as High 500 in millimetres.
                Views.Click(map, 50, 20 + (int)(0.5f * (map.Height - 20)));
                Assert.Equal(1, got.CurSect);
                Assert.Equal(500f, got.High);
                // One click sets the controller's selection and the same single depth in every
                // section's list.
                Assert.Equal(new[] { 0.5f }, v.Ctrl.SelectDepths);
                Assert.All(v.Ctrl.allSectDepths, d => Assert.Equal(new[] { 0.5f }, d.SelectDepths));

                got = null;
                v.Analyser.MouseClickEvent += (s, e) => got = e.EvtInfo;
                var curve = Views.Get<List<SDTAnalyserCurve>>(v.Analyser, "_imageCurvelist")[3];
                var area = Views.Get<PictureBox>(curve, "sdtPotCurve");
                // On the curve chart depth runs over the full height from the top, so 0.7 of the
                // height selects 0.7, and section 3 reports High 700.
                Views.Click(area, 10, (int)(0.7f * area.Height));
                Assert.Equal(3, got.CurSect);
                Assert.Equal(700f, got.High);
                Assert.Equal(new[] { 0.7f }, v.Ctrl.SelectDepths);

                // The hole-wall chart maps a click to the depth its curve is drawn at, whatever
                // the wave list's spacing.
                v.Ctrl.UIParam.IListWaveSpacingFactor = 2;
                var hdv = Views.Get<PictureBox>(Views.Get<SDTAnalyserHDV>(v.Analyser, "_imageHDV"), "sdtPotHDV");
                // The chart's ruler leaves 40 px above and below, so the middle of the remaining
                // height is 0.5 even with the spacing factor doubled.
                Views.Click(hdv, 100, 40 + (int)(0.5f * (hdv.Height - 80)));
                Assert.Equal(new[] { 0.5f }, v.Ctrl.SelectDepths);
            }
            using (var v = new Views(0))
            {
                PotClickEventArgs pot = null;
                v.Waves.PotClickEvent += (s, e) => pot = e;
                var wave = Views.Get<List<SDTListWave>>(v.Waves, "_listWavelist")[2];
                var graph = Views.Get<PictureBox>(wave, "sdtPotGraph");
                // Rows lie on the depth ruler: 4.1 m over the graph's height.
                Views.Click(graph, 30, (int)(0.3f * graph.Height / 4.1f));
                // On a 410 px graph, for example, the click falls at y 30, which is 0.3 of the 4.1
                // m ruler. The event reports section 2, the panel clicked.
                Assert.Equal(2, pot.SectNo);
                Assert.Equal(new[] { 0.3f }, v.Ctrl.SelectDepths);
            }
        }

        [Fact]
        public void TheHoleWallChartsRulerTicksEveryTenthAndItsReadoutIsInMillimetres()
        {
            using (var v = new Views(0))
            {
                var chart = Views.Get<SDTAnalyserHDV>(v.Analyser, "_imageHDV");
                var area = Views.Get<PictureBox>(chart, "sdtPotHDV");
                // A test depth of 1003 mm: a tick about every tenth of it down the depth ruler.
                v.Ctrl.ListSectData[0].Points.Last().SourDepth = 1003;
                var bmp = Views.Snap(area);
                // Column 56 is where this test reads the ruler's ticks; a pixel whose red channel
                // is below 200 counts as ink.
                Func<int, bool> ink = y => bmp.GetPixel(56, y).R < 200;
                // Counts only the rows where ink starts after a blank row, so a tick several
                // pixels thick is counted once. A tenth of 1003 mm is 100.3 mm, giving 10 or 11
                // ticks depending on whether both ends get one.
                var ticks = Enumerable.Range(40, area.Height - 80).Count(y => ink(y) && !ink(y - 1));
                Assert.InRange(ticks, 10, 11);

                // A depth with no reading keeps the selected depth, in millimetres like a reading's.
                v.Ctrl.SelectDepths.Clear();
                v.Ctrl.SelectDepths.Add(5f);
                // setAnaInfo is called directly so the readout is recomputed for the new
                // selection: 5 m with no reading gives High 5000.
                chart.setAnaInfo();
                Assert.Equal(5000f, Views.Get<AnaInfo>(chart, "_eAnaInfo").High);
            }
        }

        [Fact]
        public void AnalyserInitialisedAgainShowsOnlyItsNewCharts()
        {
            using (var v = new Views(0))
            {
                object obj = v.Ctrl;
                // Init runs a second time on an analyser that is already built.
                v.Analyser.Init(ref obj);
                var curves = Views.Get<List<SDTAnalyserCurve>>(v.Analyser, "_imageCurvelist");
                var tab = Views.Get<TabPage>(v.Analyser, "tabHolewall");
                // The tab must hold exactly the current curve list, in order, and the HDV tab a
                // single chart, so nothing from the first Init is left behind. Each new curve must
                // also draw.
                Assert.Equal(curves, tab.Controls.Cast<Control>());
                Assert.Single(Views.Get<TabPage>(v.Analyser, "tabHDV").Controls);
                foreach (var curve in curves)
                    Assert.InRange(Views.Count(Views.Snap(Views.Get<PictureBox>(curve, "sdtPotCurve")), Views.Dark), 100, int.MaxValue);
            }
        }

        [Fact]
        public void ViewsOfAFileWithoutSectionsDrawNothingWithoutFailing()
        {
            using (var v = new Views(0))
            {
                // Removing every section after the views were built leaves the controller with
                // nothing to draw.
                v.Ctrl.ListSectData.Clear();
                object obj = v.Ctrl;
                v.Waves.Init(ref obj);
                // Waves is initialised again and makes no panels. The hole-wall chart, which is
                // not initialised again, must still snapshot with no dark pixel rather than throw.
                Assert.Empty(Views.Get<List<SDTListWave>>(v.Waves, "_listWavelist"));
                var hdv = Views.Get<PictureBox>(Views.Get<SDTAnalyserHDV>(v.Analyser, "_imageHDV"), "sdtPotHDV");
                Assert.Equal(0, Views.Count(Views.Snap(hdv), Views.Dark));
            }
        }

        [Fact]
        public void TheWaveListHighlightsASelectedRowOnlyWhenItIsInView()
        {
            using (var v = new Views(0))
            {
                var graph = Views.Get<PictureBox>(Views.Get<List<SDTListWave>>(v.Waves, "_listWavelist")[0], "sdtPotGraph");
                // With the starting data the selected row is drawn in red.
                Assert.InRange(Views.Count(Views.Snap(graph), Views.Red), 50, int.MaxValue);

                // A reading recorded at depth 0 and a selection below the data.
                v.Ctrl.ListSectData[0].Points[0].SourDepth = 0;
                v.Ctrl.SelectDepths.Clear();
                v.Ctrl.SelectDepths.Add(5f);
                // With the depth-0 reading and a 5 m selection below the data, no row in view is
                // selected, so no red may appear.
                Assert.Equal(0, Views.Count(Views.Snap(graph), Views.Red));
            }
        }

        [Fact]
        public void UnderDelayNormalisationAPointWaveStartsAtItsDelayOnTheSharedAxis()
        {
            using (var v = new Views(0))
            {
                // With delay normalisation on, point 3 of section 1 is shifted by 50 in Delay. Its
                // first arrival is then set to the new delay plus the onset sample's time, so the
                // marker and the trace onset must move together.
                v.Ctrl.UIParam.BDelayNormalized = true;
                var pt = v.Ctrl.ListSectData[1].Points[3];
                pt.Delay += 50;
                v.Ctrl.SetFirstTime(1, 3, pt.Delay + SdtFiles.OnsetOf(1) * SdtFiles.Interval);
                v.Ctrl.allSectDepths[1].SelectDepths.Clear();
                v.Ctrl.allSectDepths[1].SelectDepths.Add(0.4f);

                // Odd sections run left to right: the trace leaves the centre line where the
                // first-arrival marker stands.
                var bmp = Views.Snap(Views.Get<PictureBox>(Views.Get<List<SDTPointWave>>(v.Points, "_pointWavelist")[1], "sdtPotGraph"));
                // Half the height above a 20 px bottom band is taken as the trace's centre line.
                var centre = (bmp.Height - 20) / 2;
                // A marker column is red in more than half of the rows above the centre. An onset
                // column has dark ink more than 10 px above the centre, so a flat trace before the
                // onset is not counted.
                Func<int, bool> marker = x => Enumerable.Range(0, centre).Count(y => Views.Red(bmp.GetPixel(x, y))) > centre / 2;
                Func<int, bool> swing = x => Enumerable.Range(0, centre - 10).Any(y => Views.Dark(bmp.GetPixel(x, y)));
                var markerX = Enumerable.Range(0, bmp.Width).First(marker);
                var onsetX = Enumerable.Range(0, bmp.Width).First(swing);
                // The first marker column and the first onset column must lie within 4 px of each
                // other.
                Assert.InRange(onsetX - markerX, -4, 4);
            }
        }

        [Fact]
        public void ClickingAPointWaveSetsItsFirstArrivalWithAnUndoStep()
        {
            using (var v = new Views(0))
            {
                var point = Views.Get<List<SDTPointWave>>(v.Points, "_pointWavelist")[1];
                var graph = Views.Get<PictureBox>(point, "sdtPotGraph");
                var pt = v.Ctrl.ListSectData[1].Points[0];
                // In the test file, this point's first arrival is sample 7.
                Assert.Equal(7, pt.FirstTimeIndex);

                // Odd sections run left to right: x over the width is the sample over the length.
                Views.Click(graph, graph.Width / 4, 40);
                // A click a quarter of the way across must pick about a quarter of the samples,
                // within 2 either side.
                Assert.InRange(pt.FirstTimeIndex, SdtFiles.Length / 4 - 2, SdtFiles.Length / 4 + 2);

                // One undo step reverses the click's change to the first arrival.
                v.Ctrl.UndoOperate();
                Assert.Equal(7, v.Ctrl.ListSectData[1].Points[0].FirstTimeIndex);
            }
        }
    }
}
