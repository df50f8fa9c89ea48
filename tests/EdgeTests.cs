/*
 * Writes full lists of user TX band edges and scope fixed edges to the radio at 94h, reads the
 * lists back and compares them edge by edge through the Text helpers. Since the stub refuses a
 * read of any item never written, the fixed edge reads also show how many edges per range come
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SerialPortCIVMessageProcessor;
using Xunit;

namespace SerialPortCIVMessageProcessor.Tests
{
    /// <summary>
    /// User TX band edges and spectrum scope fixed edges, through ICOM7300 against the radio
    /// stand-in.
    /// </summary>
    public class EdgeTests : RadioTest
    {
        private static string Text(ICOM7300BandEdge edge) =>
            $"{edge.EdgeNumber} {edge.LowerEdgeFrequency.Hz} {edge.UpperEdgeFrequency.Hz}";

        private static string Text(ICOM7300FixedEdge edge) =>
            $"{edge.FrequencyRange} {edge.EdgeNumber} {edge.LowerEdgeFrequency.Hz} {edge.UpperEdgeFrequency.Hz}";

        /// <summary>
        /// Builds distinct frequencies from the range and edge numbers: range 6, edge 2 gives
        /// 6002000 to 6002500 Hz. The stub does not check them against the range they belong to.
        /// </summary>
        private static ICOM7300FixedEdge FixedEdge(ICOM7300FixedEdge.FrequencyRangeType range, int edge) =>
            new ICOM7300FixedEdge
            {
                FrequencyRange = range,
                EdgeNumber = (byte)edge,
                LowerEdgeFrequency = new Frequency((int)range * 1000000 + edge * 1000),
                UpperEdgeFrequency = new Frequency((int)range * 1000000 + edge * 1000 + 500)
            };

        [Fact]
        public async Task BandEdgeListReadsBackAsWritten()
        {
            // Edge n runs from 1800000 + n·1000000 to 1999990 + n·1000000 Hz, so edge 1 is 2800000
            // to 2999990 Hz and no two edges overlap.
            var edges = Enumerable.Range(1, ICOM7300.MaxBandEdges).Select(n => new ICOM7300BandEdge
            {
                EdgeNumber = (byte)n,
                LowerEdgeFrequency = new Frequency(1800000 + n * 1000000),
                UpperEdgeFrequency = new Frequency(1999990 + n * 1000000)
            }).ToList();

            Assert.All(await Radio.SetBandEdgeListAsync(edges), Assert.True);
            Assert.Equal(edges.Select(Text), (await Radio.GetBandEdgeListAsync()).Select(Text));
        }

        [Fact]
        public async Task FixedEdgeListFollowsTheFirmwareProbe()
        {
            var ranges = Enum.GetValues(typeof(ICOM7300FixedEdge.FrequencyRangeType)).Cast<ICOM7300FixedEdge.FrequencyRangeType>().ToList();
            Assert.Equal(13, ranges.Count);

            // After this write only edges 1 to 3 exist for each range, so the list read must
            // return 39 edges.
            var threeEach = ranges.SelectMany(range => Enumerable.Range(1, 3).Select(edge => FixedEdge(range, edge))).ToList();
            Assert.All(await Radio.SetFixedEdgeListAsync(threeEach), Assert.True);
            Assert.Equal(threeEach.Select(Text), (await Radio.GetFixedEdgeListAsync()).Select(Text));

            // Once edge 4 is written for each range, the read returns 52 edges, in range order and
            // then edge order.
            Assert.All(await Radio.SetFixedEdgeListAsync(ranges.Select(range => FixedEdge(range, 4)).ToList()), Assert.True);
            var fourEach = ranges.SelectMany(range => Enumerable.Range(1, 4).Select(edge => FixedEdge(range, edge)));
            Assert.Equal(fourEach.Select(Text), (await Radio.GetFixedEdgeListAsync()).Select(Text));
        }
    }
}
