/*
 * Pins down fixed rule tables with chosen inputs. LayerTools maps pen weights to Revit layer names
 * and linetype names to layer suffixes. SmallStuffTools decides when a pair of sizes or an angle
 * counts as small.
 */
using System.Linq;
using Realtime.AutoCAD.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    /// <summary>The rules the clean-up jobs rest on: pen weight and linetype to Revit layer, and the small-object limits.</summary>
    public class AutoCADRuleTests
    {
        [Fact]
        public void PenWeightsAndLinetypeNamesGiveTheRevitLayerAndItsSuffix()
        {
            // The weights pair by position with the expected layers below. -1 and 0.12 both give
            // RTI_01, but 0.13 already gives RTI_02, so each layer boundary lies between
            // neighbouring listed values.
            double[] weights = { -1, 0.12, 0.13, 0.18, 0.25, 0.35, 0.5, 0.7, 1.0, 1.4, 2.0 };
            Assert.Equal(new[] { "RTI_01", "RTI_01", "RTI_02", "RTI_04", "RTI_07", "RTI_08", "RTI_10", "RTI_12", "RTI_13", "RTI_14", "RTI_15" },
                         weights.Select(LayerTools.GetRevitLayerFromPenWeight));

            // Several names share a suffix: DASHDOT2, Phantom and BORDER all give _DashDot, DOT
            // gives _Hidden, and ByLayer gives _Dash.
            string[] linetypes = { "Continuous", "DASHDOT2", "Phantom", "DASHED", "CENTER2", "Hidden", "BORDER", "DOT", "ByLayer" };
            Assert.Equal(new[] { "_Solid", "_DashDot", "_DashDot", "_Dash", "_Centre", "_Hidden", "_DashDot", "_Hidden", "_Dash" },
                         linetypes.Select(LayerTools.GetRevitLineType));
        }

        [Fact]
        public void SmallSizesCountUpToTheLimitInThousandthsAndAnglesOnlyJustOffTheAxes()
        {
            Assert.True(SmallStuffTools.SmallDimFound(1.0, 1.0));
            // A difference of 0.0009 is still under a thousandth, so it counts as small; 0.5 does
            // not.
            Assert.True(SmallStuffTools.SmallDimFound(1.0, 1.0009));
            Assert.False(SmallStuffTools.SmallDimFound(1.0, 1.5));

            // SmallAngleFound overwrites vertical on each hit, so it is not reset between calls.
            // 0.1 and 359.95 set it false, and 269.95 sets it true.
            bool vertical = true;
            Assert.True(SmallStuffTools.SmallAngleFound(0.11, 0.1, ref vertical));
            Assert.False(vertical);
            Assert.True(SmallStuffTools.SmallAngleFound(0.11, 269.95, ref vertical));
            Assert.True(vertical);
            Assert.True(SmallStuffTools.SmallAngleFound(0.11, 359.95, ref vertical));
            Assert.False(vertical);
            // Angles exactly on an axis, at 45, or equal to the 0.11 tolerance itself are not
            // reported.
            foreach (double angle in new[] { 0, 0.11, 45, 90, 180, 270 })
                Assert.False(SmallStuffTools.SmallAngleFound(0.11, angle, ref vertical));
        }
    }
}
