/*
 * Returns fixed pieces of text by decoding byte ranges of one shared static array, Blob, with one
 * shared static Encoding. Every accessor is a single Encoding.GetString call with a constant start
 * index and a constant byte count. None of them keeps state of its own or caches a result, so once
 * both fields hold values they can be called in any order and any number of times. Many ranges
 * abut or overlap, so one run of bytes can feed several accessors, and editing the array or an
 * offset can change more than one result. Both fields are static readonly, so only a field
 * initializer or the static constructor of this partial class can set them.
 */
using System.Text;

namespace BenchmarkClient {
    internal sealed partial class StringTable {
        /// <summary>
        /// Every accessor reads a slice of this array, so it must be assigned before the first
        /// call. While it is null, Encoding.GetString throws ArgumentNullException. The slices are
        /// fixed, so the array must be at least 34848 bytes long, the end of the highest slice
        /// (34824 + 24). A shorter array makes those accessors throw ArgumentOutOfRangeException
        /// instead of returning shorter text.
        /// </summary>
        internal static readonly byte[] Blob;
        /// <summary>
        /// This single instance decodes every slice. Replacing it changes the text of every
        /// accessor at once, and the offsets stay valid only for the byte layout it expects.
        /// </summary>
        internal static readonly Encoding Encoding;
        /// <summary>
        /// Each accessor is named after its own offset and byte count. The name and the two
        /// literals must change together, because callers pick accessors by name and nothing checks
        /// that the name still matches the slice. Every offset and length in this class is even.
        /// Keep that when adding entries, because with a two-byte-per-character encoding an odd
        /// value would split a character.
        /// </summary>
        internal static string DecodeAt30126Len6() {
            // Bytes 30126 to 30132. In Encoding.GetString(byte[], int, int) the second argument is
            // the start index and the third is a byte count, not an end index. Every accessor here
            // is read that way, so a slice ends at offset plus length.
            return Encoding.GetString(Blob, 30126, 6);
        }
        /// <summary>
        /// Spans bytes 930 to 934. It ends at the same byte as the two-byte slice at 932, so it
        /// covers that slice's bytes plus the two before them.
        /// </summary>
        internal static string DecodeAt930Len4() {
            // If Encoding is still null, this call throws NullReferenceException before any
            // decoding starts, because the method is invoked on the field itself. The same holds
            // for every accessor.
            return Encoding.GetString(Blob, 930, 4);
        }
        /// <summary>
        /// Each call builds a new string from the bytes. Repeated calls return equal text but not
        /// the same instance.
        /// </summary>
        internal static string DecodeAt956Len2() {
            // The byte count fixes how many bytes are consumed, not how many characters come back.
            // The number of characters depends on how the chosen encoding maps those bytes.
            return Encoding.GetString(Blob, 956, 2);
        }
        /// <summary>
        /// Bytes 10690 to 10698. The run 10588 to 10630 ends 60 bytes before it, so the two do not
        /// share a byte.
        /// </summary>
        internal static string DecodeAt10690Len8() {
            return Encoding.GetString(Blob, 10690, 8);
        }
        /// <summary>
        /// Bytes 31594 to 31610, the first of three back-to-back slices. The 58-byte slice at 31610
        /// and the 176-byte slice at 31668 follow, so together they read 31594 to 31844 without a
        /// gap.
        /// </summary>
        internal static string DecodeAt31594Len16() {
            return Encoding.GetString(Blob, 31594, 16);
        }
        /// <summary>
        /// Bytes 16448 to 16456. The 176-byte slice at 16462 starts six bytes after it ends.
        /// </summary>
        internal static string DecodeAt16448Len8() {
            return Encoding.GetString(Blob, 16448, 8);
        }
        /// <summary>
        /// Bytes 16324 to 16336, six bytes past the end of the run 16156 to 16318 formed by the
        /// slices at 16156, 16188 and 16246.
        /// </summary>
        internal static string DecodeAt16324Len12() {
            return Encoding.GetString(Blob, 16324, 12);
        }
        /// <summary>
        /// Spans bytes 74 to 78. The two-byte slice at 72 ends where this one starts.
        /// </summary>
        internal static string DecodeAt74Len4() {
            return Encoding.GetString(Blob, 74, 4);
        }
        internal static string DecodeAt22696Len10() {
            return Encoding.GetString(Blob, 22696, 10);
        }
        /// <summary>
        /// Spans bytes 31048 to 31102. The slice at 31102 starts where this one ends, so these two
        /// together read 31048 to 31136 without a gap.
        /// </summary>
        internal static string DecodeAt31048Len54() {
            // With the 176-byte slice at 31136 and the 34-byte slice at 31312 after it, this chain
            // continues unbroken to 31346.
            return Encoding.GetString(Blob, 31048, 54);
        }
        internal static string DecodeAt18418Len46() {
            // Bytes 18418 to 18464, inside a run from 18088 to 18486 in which the slices at 18088,
            // 18134, 18162, 18236, 18242, 18418 and 18464 each end where the next begins.
            return Encoding.GetString(Blob, 18418, 46);
        }
        internal static string DecodeAt374Len6() {
            // Bytes 374 to 380. These are also the last six bytes of the 22-byte slice at 358, so
            // an edit there changes both results. The slices at 380, 390 and 420 continue the run
            // to 440.
            return Encoding.GetString(Blob, 374, 6);
        }
        internal static string DecodeAt32572Len38() {
            return Encoding.GetString(Blob, 32572, 38);
        }
        internal static string DecodeAt5060Len30() {
            // Bytes 5060 to 5090, the tail of the 32-byte slice at 5058.
            return Encoding.GetString(Blob, 5060, 30);
        }
        internal static string DecodeAt11926Len30() {
            // Bytes 11926 to 11956. The 176-byte slice at 11750 ends at 11926, so this slice
            // continues it, and the two read 11750 to 11956 in one stretch.
            return Encoding.GetString(Blob, 11926, 30);
        }
        internal static string DecodeAt33806Len52() {
            // Bytes 33806 to 33858, the first link of a run that goes on through the slices at
            // 33858, 34034 and 34050 and ends at 34066.
            return Encoding.GetString(Blob, 33806, 52);
        }
        internal static string DecodeAt1386Len14() {
            // Bytes 1386 to 1400. From the 94-byte slice at 1262, the slices at 1356, 1386, 1400,
            // 1436, 1440, 1458, 1464, 1486 and 1662 each start where the previous one ends,
            // reaching 1666.
            return Encoding.GetString(Blob, 1386, 14);
        }
        internal static string DecodeAt7554Len70() {
            // Bytes 7554 to 7624, the third link of the run 7472 to 7800 formed by the slices at
            // 7472, 7502, 7554 and 7624.
            return Encoding.GetString(Blob, 7554, 70);
        }
        internal static string DecodeAt6080Len92() {
            // Bytes 6080 to 6172. It opens a run through the slices at 6172, 6348 and 6426 that
            // ends at 6470, and the four-byte slice at 6356 lies inside the 78-byte one.
            return Encoding.GetString(Blob, 6080, 92);
        }
        internal static string DecodeAt19524Len60() {
            // Bytes 19524 to 19584. The 18-byte slice at 19538 lies wholly inside it (19538 to
            // 19556), so those 18 bytes feed both accessors.
            return Encoding.GetString(Blob, 19524, 60);
        }
        internal static string DecodeAt2470Len72() {
            return Encoding.GetString(Blob, 2470, 72);
        }
        internal static string DecodeAt1262Len94() {
            // Bytes 1262 to 1356. The 12-byte slice at 1298 reads 1298 to 1310 from inside it, and
            // the 30-byte slice at 1356 begins where it ends.
            return Encoding.GetString(Blob, 1262, 94);
        }
        internal static string DecodeAt34510Len62() {
            return Encoding.GetString(Blob, 34510, 62);
        }
        internal static string DecodeAt16246Len72() {
            // Bytes 16246 to 16318, the last link of the run that starts with the 32-byte slice at
            // 16156.
            return Encoding.GetString(Blob, 16246, 72);
        }
        internal static string DecodeAt20580Len30() {
            // Bytes 20580 to 20610. The 48-byte slice at 20532 ends where this one starts.
            return Encoding.GetString(Blob, 20580, 30);
        }
        internal static string DecodeAt20000Len76() {
            // Bytes 20000 to 20076, followed without a gap by the slices at 20076 and 20104, which
            // end at 20146.
            return Encoding.GetString(Blob, 20000, 76);
        }
        internal static string DecodeAt13472Len66() {
            return Encoding.GetString(Blob, 13472, 66);
        }
        internal static string DecodeAt12152Len80() {
            return Encoding.GetString(Blob, 12152, 80);
        }
        internal static string DecodeAt10374Len64() {
            // Bytes 10374 to 10438. The 20-byte slice at 10354 ends where it starts, and the
            // 176-byte slice at 10178 ends at 10354, so the three read 10178 to 10438 in one
            // stretch.
            return Encoding.GetString(Blob, 10374, 64);
        }
        internal static string DecodeAt9328Len82() {
            // Bytes 9328 to 9410, directly after the 176-byte slice at 9152, which ends at 9328.
            return Encoding.GetString(Blob, 9328, 82);
        }
        internal static string DecodeAt7502Len52() {
            return Encoding.GetString(Blob, 7502, 52);
        }
        internal static string DecodeAt8940Len54() {
            // Bytes 8940 to 8994. The 12-byte slice at 8994 follows it, and the pair covers 8940
            // to 9006.
            return Encoding.GetString(Blob, 8940, 54);
        }
        internal static string DecodeAt622Len4() {
            return Encoding.GetString(Blob, 622, 4);
        }
        internal static string DecodeAt16808Len66() {
            // Bytes 16808 to 16874, the last link of the run started by the slices at 16736 and
            // 16770.
            return Encoding.GetString(Blob, 16808, 66);
        }
        internal static string DecodeAt8150Len70() {
            return Encoding.GetString(Blob, 8150, 70);
        }
        internal static string DecodeAt3890Len60() {
            return Encoding.GetString(Blob, 3890, 60);
        }
        internal static string DecodeAt18162Len74() {
            // Bytes 18162 to 18236. The 28-byte slice at 18134 ends where it begins, and the
            // six-byte slice at 18236 begins where it ends.
            return Encoding.GetString(Blob, 18162, 74);
        }
        internal static string DecodeAt31610Len58() {
            // Bytes 31610 to 31668, the middle link between the 16-byte slice at 31594 and the
            // 176-byte slice at 31668.
            return Encoding.GetString(Blob, 31610, 58);
        }
        internal static string DecodeAt30162Len76() {
            // Bytes 30162 to 30238, followed by the 28-byte slice at 30238, so the pair covers
            // 30162 to 30266.
            return Encoding.GetString(Blob, 30162, 76);
        }
        internal static string DecodeAt3528Len46() {
            // Bytes 3528 to 3574. The 176-byte slice at 3352 ends where it starts, and the 22-byte
            // slice at 3574 starts where it ends. The run reaches from 3172 to 3612.
            return Encoding.GetString(Blob, 3528, 46);
        }
        internal static string DecodeAt9900Len48() {
            // Bytes 9900 to 9948. The 24-byte slice at 9948 follows it.
            return Encoding.GetString(Blob, 9900, 48);
        }
        internal static string DecodeAt10822Len46() {
            return Encoding.GetString(Blob, 10822, 46);
        }
        internal static string DecodeAt11630Len40() {
            // Bytes 11630 to 11670. The 32-byte slice at 11670 follows, and both the 48-byte and
            // 40-byte slices that end at 11630 lead into it.
            return Encoding.GetString(Blob, 11630, 40);
        }
        internal static string DecodeAt19388Len62() {
            // Bytes 19388 to 19450, the last link of the run 19318 to 19450 formed by the slices
            // at 19318, 19358 and 19388.
            return Encoding.GetString(Blob, 19388, 62);
        }
        internal static string DecodeAt21250Len64() {
            // Bytes 21250 to 21314. The 24-byte slice at 21222 and the four-byte slice at 21246
            // lead up to it without a gap.
            return Encoding.GetString(Blob, 21250, 64);
        }
        internal static string DecodeAt1400Len36() {
            return Encoding.GetString(Blob, 1400, 36);
        }
        internal static string DecodeAt12354Len34() {
            // Bytes 12354 to 12388, inside the run 12294 to 12410 formed by the slices at 12294,
            // 12302, 12332, 12348, 12354 and 12388.
            return Encoding.GetString(Blob, 12354, 34);
        }
        internal static string DecodeAt6942Len32() {
            return Encoding.GetString(Blob, 6942, 32);
        }
        /// <summary>
        /// Shares its start with DecodeAt4650Len28. That accessor returns the first 28 bytes of
        /// this 60-byte slice, so editing bytes 4650 to 4678 changes both.
        /// </summary>
        internal static string DecodeAt4650Len60() {
            return Encoding.GetString(Blob, 4650, 60);
        }
        /// <summary>
        /// Prefix of the 60-byte slice at 4650 (bytes 4650 to 4678 of 4650 to 4710).
        /// </summary>
        internal static string DecodeAt4650Len28() {
            return Encoding.GetString(Blob, 4650, 28);
        }
        internal static string DecodeAt1908Len40() {
            return Encoding.GetString(Blob, 1908, 40);
        }
        internal static string DecodeAt22336Len52() {
            // Bytes 22336 to 22388, the end of a run that begins with the six-byte slice at 21632.
            // It passes through the slices at 21638, 21694, 21870, 22046, 22078, 22278, 22298 and
            // 22310.
            return Encoding.GetString(Blob, 22336, 52);
        }
        internal static string DecodeAt18134Len28() {
            // Bytes 18134 to 18162. The 46-byte slice at 18088 ends where it starts, which makes
            // 18088 the first byte of the run up to 18486.
            return Encoding.GetString(Blob, 18134, 28);
        }
        /// <summary>
        /// Shares its start with DecodeAt14542Len24. That accessor returns the first 24 of these 28
        /// bytes. The six-byte slice at 14536 ends where both begin.
        /// </summary>
        internal static string DecodeAt14542Len28() {
            return Encoding.GetString(Blob, 14542, 28);
        }
        internal static string DecodeAt28802Len72() {
            // Bytes 28802 to 28874. The 36-byte slice at 28766 ends where it begins.
            return Encoding.GetString(Blob, 28802, 72);
        }
        internal static string DecodeAt27648Len68() {
            // Bytes 27648 to 27716, between the 176-byte slice at 27472 and the 28-byte slice at
            // 27716.
            return Encoding.GetString(Blob, 27648, 68);
        }
        internal static string DecodeAt26226Len54() {
            // Bytes 26226 to 26280, inside the run 26036 to 26300.
            return Encoding.GetString(Blob, 26226, 54);
        }
        internal static string DecodeAt25570Len66() {
            return Encoding.GetString(Blob, 25570, 66);
        }
        internal static string DecodeAt14426Len74() {
            // Bytes 14426 to 14500. The slices at 14404 and 14418 run up to it, so the three read
            // 14404 to 14500.
            return Encoding.GetString(Blob, 14426, 74);
        }
        internal static string DecodeAt22976Len72() {
            // Bytes 22976 to 23048, the last link of the run 22874 to 23048.
            return Encoding.GetString(Blob, 22976, 72);
        }
        internal static string DecodeAt11402Len38() {
            // Bytes 11402 to 11440, between the 176-byte slice at 11226 and the 62-byte slice at
            // 11440.
            return Encoding.GetString(Blob, 11402, 38);
        }
        internal static string DecodeAt34456Len54() {
            return Encoding.GetString(Blob, 34456, 54);
        }
        /// <summary>
        /// Prefix of the 28-byte slice at 14542 (bytes 14542 to 14566 of 14542 to 14570).
        /// </summary>
        internal static string DecodeAt14542Len24() {
            return Encoding.GetString(Blob, 14542, 24);
        }
        internal static string DecodeAt16638Len30() {
            // Bytes 16638 to 16668, directly after the 176-byte slice at 16462.
            return Encoding.GetString(Blob, 16638, 30);
        }
        internal static string DecodeAt802Len24() {
            // Bytes 802 to 826. The four-byte slice at 828 starts two bytes after this one ends.
            return Encoding.GetString(Blob, 802, 24);
        }
        internal static string DecodeAt15822Len36() {
            // Bytes 15822 to 15858, the last link of the run 15614 to 15858.
            return Encoding.GetString(Blob, 15822, 36);
        }
        internal static string DecodeAt27344Len48() {
            return Encoding.GetString(Blob, 27344, 48);
        }
        internal static string DecodeAt16694Len34() {
            // Bytes 16694 to 16728. It ends eight bytes before the 34-byte slice at 16736.
            return Encoding.GetString(Blob, 16694, 34);
        }
        internal static string DecodeAt17130Len24() {
            // Bytes 17130 to 17154. The 22-byte slice at 17154 follows it.
            return Encoding.GetString(Blob, 17130, 24);
        }
        internal static string DecodeAt2786Len18() {
            // Bytes 2786 to 2804, inside the run 2726 to 2980 formed by the slices at 2726, 2764,
            // 2786 and 2804.
            return Encoding.GetString(Blob, 2786, 18);
        }
        internal static string DecodeAt22814Len32() {
            return Encoding.GetString(Blob, 22814, 32);
        }
        internal static string DecodeAt22470Len8() {
            // Bytes 22470 to 22478, the middle of the run 22452 to 22490.
            return Encoding.GetString(Blob, 22470, 8);
        }
        internal static string DecodeAt1376Len10() {
            // Bytes 1376 to 1386, the last ten bytes of the 30-byte slice at 1356. Changing those
            // bytes changes both results.
            return Encoding.GetString(Blob, 1376, 10);
        }
        internal static string DecodeAt22408Len10() {
            return Encoding.GetString(Blob, 22408, 10);
        }
        /// <summary>
        /// The largest slice but one, bytes 22078 to 22278. The 20-byte slice at 22278 starts right
        /// where it ends, and the 32-byte slice at 22046 ends where it starts.
        /// </summary>
        internal static string DecodeAt22078Len200() {
            return Encoding.GetString(Blob, 22078, 200);
        }
        internal static string DecodeAt34394Len6() {
            return Encoding.GetString(Blob, 34394, 6);
        }
        internal static string DecodeAt18872Len6() {
            // Bytes 18872 to 18878, the end of the run 18798 to 18878 formed with the slices at
            // 18798, 18816 and 18844.
            return Encoding.GetString(Blob, 18872, 6);
        }
        internal static string DecodeAt5238Len6() {
            // Bytes 5238 to 5244. The 124-byte slice at 5244 follows it.
            return Encoding.GetString(Blob, 5238, 6);
        }
        /// <summary>
        /// This accessor and the long run after it all read exactly 176 bytes, each from a
        /// different offset. They fit a fixed-size record layout: a new entry of this kind needs
        /// its own 176-byte span, because any overlap would change two accessors at once.
        /// </summary>
        internal static string DecodeAt9594Len176() {
            // The 20-byte slice at 9574 ends where this one starts, and the 24-byte and 32-byte
            // slices ending at 9574 come before that.
            return Encoding.GetString(Blob, 9594, 176);
        }
        internal static string DecodeAt6172Len176() {
            // Bytes 6172 to 6348, inside the run 6080 to 6470.
            return Encoding.GetString(Blob, 6172, 176);
        }
        internal static string DecodeAt2020Len176() {
            // Bytes 2020 to 2196. The 42-byte slice at 2196 follows it.
            return Encoding.GetString(Blob, 2020, 176);
        }
        internal static string DecodeAt11226Len176() {
            return Encoding.GetString(Blob, 11226, 176);
        }
        internal static string DecodeAt31136Len176() {
            // Bytes 31136 to 31312, between the 34-byte slice at 31102 and the 34-byte slice at
            // 31312.
            return Encoding.GetString(Blob, 31136, 176);
        }
        internal static string DecodeAt28402Len176() {
            return Encoding.GetString(Blob, 28402, 176);
        }
        internal static string DecodeAt25020Len176() {
            // Bytes 25020 to 25196. The 38-byte slice at 24982 ends where it begins, and the
            // 46-byte slice at 25196 begins where it ends.
            return Encoding.GetString(Blob, 25020, 176);
        }
        internal static string DecodeAt17394Len176() {
            return Encoding.GetString(Blob, 17394, 176);
        }
        internal static string DecodeAt19746Len176() {
            return Encoding.GetString(Blob, 19746, 176);
        }
        internal static string DecodeAt20204Len176() {
            return Encoding.GetString(Blob, 20204, 176);
        }
        internal static string DecodeAt12454Len176() {
            // Bytes 12454 to 12630, between the 14-byte slice at 12440 and the 56-byte slice at
            // 12630.
            return Encoding.GetString(Blob, 12454, 176);
        }
        internal static string DecodeAt9152Len176() {
            return Encoding.GetString(Blob, 9152, 176);
        }
        internal static string DecodeAt5468Len176() {
            // Bytes 5468 to 5644. The 58-byte slice at 5410 leads into it.
            return Encoding.GetString(Blob, 5468, 176);
        }
        internal static string DecodeAt1486Len176() {
            // Bytes 1486 to 1662, near the end of the run that starts at 1262.
            return Encoding.GetString(Blob, 1486, 176);
        }
        internal static string DecodeAt33858Len176() {
            // Bytes 33858 to 34034, inside the run 33806 to 34066.
            return Encoding.GetString(Blob, 33858, 176);
        }
        internal static string DecodeAt30498Len176() {
            // Bytes 30498 to 30674. The 20-byte slice at 30478 ends where it starts.
            return Encoding.GetString(Blob, 30498, 176);
        }
        internal static string DecodeAt27472Len176() {
            // Bytes 27472 to 27648. The 20-byte slice at 27452 leads into it, and the slices at
            // 27648 and 27716 carry the run to 27744.
            return Encoding.GetString(Blob, 27472, 176);
        }
        internal static string DecodeAt24202Len176() {
            // Bytes 24202 to 24378. The 26-byte slice at 24176 ends where it starts.
            return Encoding.GetString(Blob, 24202, 176);
        }
        internal static string DecodeAt21694Len176() {
            // Bytes 21694 to 21870. It and the 176-byte slice at 21870 sit back to back inside the
            // run 21632 to 22388.
            return Encoding.GetString(Blob, 21694, 176);
        }
        internal static string DecodeAt19122Len176() {
            return Encoding.GetString(Blob, 19122, 176);
        }
        internal static string DecodeAt15294Len176() {
            // Bytes 15294 to 15470. It is the first link of a run through the slices at 15470 and
            // 15502 that ends at 15524.
            return Encoding.GetString(Blob, 15294, 176);
        }
        internal static string DecodeAt11750Len176() {
            return Encoding.GetString(Blob, 11750, 176);
        }
        internal static string DecodeAt8378Len176() {
            return Encoding.GetString(Blob, 8378, 176);
        }
        internal static string DecodeAt3176Len176() {
            // Bytes 3176 to 3352, directly after the four-byte slice at 3172.
            return Encoding.GetString(Blob, 3176, 176);
        }
        /// <summary>
        /// Bytes 626 to 802. The four-byte slice at 622 ends where this begins, and the 24-byte
        /// slice at 802 begins where this ends.
        /// </summary>
        internal static string DecodeAt626Len176() {
            return Encoding.GetString(Blob, 626, 176);
        }
        internal static string DecodeAt33050Len176() {
            // Bytes 33050 to 33226. The 68-byte slice at 32982 ends where it starts, and the
            // 220-byte slice follows it.
            return Encoding.GetString(Blob, 33050, 176);
        }
        internal static string DecodeAt29906Len176() {
            // Bytes 29906 to 30082, between the 28-byte slice at 29878 and the 18-byte slice at
            // 30082.
            return Encoding.GetString(Blob, 29906, 176);
        }
        internal static string DecodeAt26766Len176() {
            // Bytes 26766 to 26942. The 26-byte slice at 26740 ends where it begins.
            return Encoding.GetString(Blob, 26766, 176);
        }
        internal static string DecodeAt28170Len176() {
            // Bytes 28170 to 28346. The 32-byte slice at 28346 follows it.
            return Encoding.GetString(Blob, 28170, 176);
        }
        internal static string DecodeAt3352Len176() {
            return Encoding.GetString(Blob, 3352, 176);
        }
        internal static string DecodeAt18490Len176() {
            // Bytes 18490 to 18666, four bytes after the run that ends at 18486. The slices at
            // 18666 and 18690 follow it up to 18736.
            return Encoding.GetString(Blob, 18490, 176);
        }
        internal static string DecodeAt15614Len176() {
            return Encoding.GetString(Blob, 15614, 176);
        }
        internal static string DecodeAt11050Len176() {
            // Bytes 11050 to 11226, the start of the run through the slices at 11226, 11402 and
            // 11440 that ends at 11502.
            return Encoding.GetString(Blob, 11050, 176);
        }
        internal static string DecodeAt7624Len176() {
            return Encoding.GetString(Blob, 7624, 176);
        }
        internal static string DecodeAt4074Len176() {
            // Bytes 4074 to 4250, followed by the slices at 4250 and 4284 up to 4312.
            return Encoding.GetString(Blob, 4074, 176);
        }
        /// <summary>
        /// Bytes 86 to 262. DecodeAt86Len2 reads only the first two bytes of this same span.
        /// </summary>
        internal static string DecodeAt86Len176() {
            return Encoding.GetString(Blob, 86, 176);
        }
        internal static string DecodeAt32338Len176() {
            return Encoding.GetString(Blob, 32338, 176);
        }
        internal static string DecodeAt18242Len176() {
            // Bytes 18242 to 18418, inside the run 18088 to 18486.
            return Encoding.GetString(Blob, 18242, 176);
        }
        internal static string DecodeAt26036Len176() {
            // Bytes 26036 to 26212, followed by the slices at 26212, 26226 and 26280 up to 26300.
            return Encoding.GetString(Blob, 26036, 176);
        }
        internal static string DecodeAt23162Len176() {
            return Encoding.GetString(Blob, 23162, 176);
        }
        internal static string DecodeAt20828Len176() {
            // Bytes 20828 to 21004. The 30-byte slice at 21004 follows it.
            return Encoding.GetString(Blob, 20828, 176);
        }
        internal static string DecodeAt17642Len176() {
            // Bytes 17642 to 17818. The 56-byte slice at 17586 ends where it starts, and the
            // 68-byte slice at 17818 starts where it ends.
            return Encoding.GetString(Blob, 17642, 176);
        }
        internal static string DecodeAt13222Len176() {
            return Encoding.GetString(Blob, 13222, 176);
        }
        internal static string DecodeAt10178Len176() {
            // Bytes 10178 to 10354, the first link of the run that ends at 10438.
            return Encoding.GetString(Blob, 10178, 176);
        }
        internal static string DecodeAt16462Len176() {
            // Bytes 16462 to 16638. The 30-byte slice at 16638 follows it.
            return Encoding.GetString(Blob, 16462, 176);
        }
        internal static string DecodeAt2804Len176() {
            // Bytes 2804 to 2980, the last link of the run that starts at 2726.
            return Encoding.GetString(Blob, 2804, 176);
        }
        /// <summary>
        /// Bytes 34572 to 34748. It continues a chain of back-to-back slices: 34386+8, 34394+6,
        /// 34400+34, 34434+22, 34456+54 and 34510+62 each end where the next begins, ending at
        /// 34572. The 18-byte slice at 34748 follows it.
        /// </summary>
        internal static string DecodeAt34572Len176() {
            return Encoding.GetString(Blob, 34572, 176);
        }
        internal static string DecodeAt31668Len176() {
            // Bytes 31668 to 31844, the last link of the run that starts at 31594.
            return Encoding.GetString(Blob, 31668, 176);
        }
        internal static string DecodeAt21870Len176() {
            // Bytes 21870 to 22046. The 32-byte slice at 22046 starts where it ends.
            return Encoding.GetString(Blob, 21870, 176);
        }
        internal static string DecodeAt27880Len176() {
            return Encoding.GetString(Blob, 27880, 176);
        }
        /// <summary>
        /// Shares its start with DecodeAt1464Len22. This accessor returns the first 6 of those 22
        /// bytes. The slice at 1458 (six bytes) ends at 1464.
        /// </summary>
        internal static string DecodeAt1464Len6() {
            return Encoding.GetString(Blob, 1464, 6);
        }
        internal static string DecodeAt6872Len16() {
            return Encoding.GetString(Blob, 6872, 16);
        }
        internal static string DecodeAt2330Len2() {
            return Encoding.GetString(Blob, 2330, 2);
        }
        internal static string DecodeAt72Len2() {
            // Bytes 72 to 74. Two bytes is the smallest count any accessor in this class reads.
            return Encoding.GetString(Blob, 72, 2);
        }
        /// <summary>
        /// Bytes 5058 to 5090. The 30-byte slice at 5060 ends at the same byte, 5090, so it is this
        /// slice minus its first two bytes.
        /// </summary>
        internal static string DecodeAt5058Len32() {
            return Encoding.GetString(Blob, 5058, 32);
        }
        internal static string DecodeAt20Len2() {
            return Encoding.GetString(Blob, 20, 2);
        }
        /// <summary>
        /// Bytes 12332 to 12348. The six-byte slice at 12348 begins where this ends.
        /// </summary>
        internal static string DecodeAt12332Len16() {
            return Encoding.GetString(Blob, 12332, 16);
        }
        internal static string DecodeAt12440Len14() {
            // Bytes 12440 to 12454. The 176-byte slice at 12454 follows it.
            return Encoding.GetString(Blob, 12440, 14);
        }
        internal static string DecodeAt13802Len54() {
            // Bytes 13802 to 13856, followed by the 54-byte slice at 13856.
            return Encoding.GetString(Blob, 13802, 54);
        }
        internal static string DecodeAt18034Len36() {
            return Encoding.GetString(Blob, 18034, 36);
        }
        internal static string DecodeAt19962Len8() {
            return Encoding.GetString(Blob, 19962, 8);
        }
        /// <summary>
        /// Bytes 14404 to 14418. DecodeAt14418Len8 starts exactly where this ends.
        /// </summary>
        internal static string DecodeAt14404Len14() {
            return Encoding.GetString(Blob, 14404, 14);
        }
        internal static string DecodeAt14418Len8() {
            // Bytes 14418 to 14426. The 74-byte slice at 14426 begins where it ends.
            return Encoding.GetString(Blob, 14418, 8);
        }
        internal static string DecodeAt2726Len38() {
            // Bytes 2726 to 2764, the first link of the run that ends at 2980.
            return Encoding.GetString(Blob, 2726, 38);
        }
        internal static string DecodeAt6426Len44() {
            // Bytes 6426 to 6470, the last link of the run that starts at 6080.
            return Encoding.GetString(Blob, 6426, 44);
        }
        internal static string DecodeAt20104Len42() {
            return Encoding.GetString(Blob, 20104, 42);
        }
        internal static string DecodeAt19318Len40() {
            // Bytes 19318 to 19358. The 30-byte slice at 19358 follows it.
            return Encoding.GetString(Blob, 19318, 40);
        }
        internal static string DecodeAt18666Len24() {
            return Encoding.GetString(Blob, 18666, 24);
        }
        internal static string DecodeAt25448Len48() {
            // Bytes 25448 to 25496. The 12-byte slice at 25496 follows it.
            return Encoding.GetString(Blob, 25448, 48);
        }
        internal static string DecodeAt16770Len38() {
            return Encoding.GetString(Blob, 16770, 38);
        }
        internal static string DecodeAt15954Len50() {
            // Bytes 15954 to 16004. The 18-byte slice at 15936 ends where it starts.
            return Encoding.GetString(Blob, 15954, 50);
        }
        internal static string DecodeAt15010Len32() {
            // Bytes 15010 to 15042, inside the run 14962 to 15150.
            return Encoding.GetString(Blob, 15010, 32);
        }
        internal static string DecodeAt21192Len4() {
            // Bytes 21192 to 21196, directly after the 40-byte slice at 21152.
            return Encoding.GetString(Blob, 21192, 4);
        }
        /// <summary>
        /// First two bytes of the 176-byte slice at 86. Changing those bytes changes both results.
        /// </summary>
        internal static string DecodeAt86Len2() {
            return Encoding.GetString(Blob, 86, 2);
        }
        internal static string DecodeAt114Len2() {
            return Encoding.GetString(Blob, 114, 2);
        }
        internal static string DecodeAt932Len2() {
            return Encoding.GetString(Blob, 932, 2);
        }
        internal static string DecodeAt5694Len4() {
            return Encoding.GetString(Blob, 5694, 4);
        }
        internal static string DecodeAt21246Len4() {
            // Bytes 21246 to 21250, the link between the 24-byte slice at 21222 and the 64-byte
            // slice at 21250.
            return Encoding.GetString(Blob, 21246, 4);
        }
        internal static string DecodeAt278Len2() {
            return Encoding.GetString(Blob, 278, 2);
        }
        internal static string DecodeAt2406Len6() {
            return Encoding.GetString(Blob, 2406, 6);
        }
        internal static string DecodeAt13084Len6() {
            return Encoding.GetString(Blob, 13084, 6);
        }
        internal static string DecodeAt22046Len32() {
            return Encoding.GetString(Blob, 22046, 32);
        }
        internal static string DecodeAt4606Len12() {
            // Bytes 4606 to 4618. The 12-byte slice at 4618 follows, so the pair reads 4606 to
            // 4630.
            return Encoding.GetString(Blob, 4606, 12);
        }
        internal static string DecodeAt2354Len10() {
            // Bytes 2354 to 2364. The 34-byte slice at 2366 starts two bytes later, so bytes 2364
            // and 2365 belong to neither.
            return Encoding.GetString(Blob, 2354, 10);
        }
        internal static string DecodeAt28902Len14() {
            return Encoding.GetString(Blob, 28902, 14);
        }
        internal static string DecodeAt28598Len18() {
            return Encoding.GetString(Blob, 28598, 18);
        }
        /// <summary>
        /// Bytes 1464 to 1486. It includes the six-byte slice at 1464 as its prefix, and the
        /// 176-byte slice at 1486 begins where this ends.
        /// </summary>
        internal static string DecodeAt1464Len22() {
            return Encoding.GetString(Blob, 1464, 22);
        }
        internal static string DecodeAt28730Len16() {
            return Encoding.GetString(Blob, 28730, 16);
        }
        internal static string DecodeAt22478Len12() {
            // Bytes 22478 to 22490, the last link of the run that starts at 22452.
            return Encoding.GetString(Blob, 22478, 12);
        }
        internal static string DecodeAt2426Len4() {
            return Encoding.GetString(Blob, 2426, 4);
        }
        internal static string DecodeAt466Len4() {
            return Encoding.GetString(Blob, 466, 4);
        }
        internal static string DecodeAt25496Len12() {
            // Bytes 25496 to 25508, directly after the 48-byte slice at 25448.
            return Encoding.GetString(Blob, 25496, 12);
        }
        internal static string DecodeAt1560Len2() {
            // Bytes 1560 to 1562, inside the 176-byte slice at 1486. An edit there changes both
            // results.
            return Encoding.GetString(Blob, 1560, 2);
        }
        internal static string DecodeAt24982Len38() {
            return Encoding.GetString(Blob, 24982, 38);
        }
        internal static string DecodeAt18750Len36() {
            return Encoding.GetString(Blob, 18750, 36);
        }
        internal static string DecodeAt208Len2() {
            return Encoding.GetString(Blob, 208, 2);
        }
        internal static string DecodeAt6356Len4() {
            // Bytes 6356 to 6360, inside the 78-byte slice at 6348.
            return Encoding.GetString(Blob, 6356, 4);
        }
        internal static string DecodeAt29296Len6() {
            // Bytes 29296 to 29302, directly after the 116-byte slice at 29180.
            return Encoding.GetString(Blob, 29296, 6);
        }
        internal static string DecodeAt23756Len42() {
            // Bytes 23756 to 23798. The 44-byte slice at 23712 ends where it starts.
            return Encoding.GetString(Blob, 23756, 42);
        }
        internal static string DecodeAt22928Len48() {
            return Encoding.GetString(Blob, 22928, 48);
        }
        /// <summary>
        /// Bytes 22922 to 22928. DecodeAt22920Len8 ends at the same byte, so it reads two more
        /// leading bytes. The 48-byte slice at 22928 begins right after.
        /// </summary>
        internal static string DecodeAt22922Len6() {
            return Encoding.GetString(Blob, 22922, 6);
        }
        internal static string DecodeAt3574Len4() {
            return Encoding.GetString(Blob, 3574, 4);
        }
        /// <summary>
        /// Covers 22920 to 22928, the six-byte slice at 22922 plus the two bytes before it.
        /// </summary>
        internal static string DecodeAt22920Len8() {
            return Encoding.GetString(Blob, 22920, 8);
        }
        /// <summary>
        /// Ends at 11630, as does the 48-byte slice at 11582, which starts 8 bytes earlier. The
        /// same pairing, a longer slice starting 8 bytes before a shorter one that ends at the same
        /// byte, repeats for the slices ending at 10630, 9974, 9574, 8798, 8328, 7318, 6630, 5956,
        /// 5036 and 4372.
        /// </summary>
        internal static string DecodeAt11590Len40() {
            return Encoding.GetString(Blob, 11590, 40);
        }
        internal static string DecodeAt10604Len26() {
            // Bytes 10604 to 10630, the last 26 bytes of the 34-byte slice at 10596.
            return Encoding.GetString(Blob, 10604, 26);
        }
        internal static string DecodeAt9956Len16() {
            // Bytes 9956 to 9972, the last 16 bytes of the 24-byte slice at 9948. Both end at
            // 9972.
            return Encoding.GetString(Blob, 9956, 16);
        }
        internal static string DecodeAt9550Len24() {
            // Bytes 9550 to 9574, the tail of the 32-byte slice at 9542.
            return Encoding.GetString(Blob, 9550, 24);
        }
        internal static string DecodeAt8776Len22() {
            // Bytes 8776 to 8798, the tail of the 30-byte slice at 8768. The 104-byte slice at
            // 8798 follows both.
            return Encoding.GetString(Blob, 8776, 22);
        }
        internal static string DecodeAt8298Len30() {
            // Bytes 8298 to 8328, the tail of the 38-byte slice at 8290.
            return Encoding.GetString(Blob, 8298, 30);
        }
        internal static string DecodeAt7288Len30() {
            // Bytes 7288 to 7318, the tail of the 38-byte slice at 7280.
            return Encoding.GetString(Blob, 7288, 30);
        }
        internal static string DecodeAt6602Len28() {
            // Bytes 6602 to 6630, the tail of the 36-byte slice at 6594.
            return Encoding.GetString(Blob, 6602, 28);
        }
        internal static string DecodeAt18816Len28() {
            // Bytes 18816 to 18844, inside the run 18798 to 18878.
            return Encoding.GetString(Blob, 18816, 28);
        }
        internal static string DecodeAt17154Len22() {
            return Encoding.GetString(Blob, 17154, 22);
        }
        internal static string DecodeAt16736Len34() {
            return Encoding.GetString(Blob, 16736, 34);
        }
        internal static string DecodeAt15936Len18() {
            return Encoding.GetString(Blob, 15936, 18);
        }
        internal static string DecodeAt15502Len22() {
            return Encoding.GetString(Blob, 15502, 22);
        }
        internal static string DecodeAt15102Len48() {
            return Encoding.GetString(Blob, 15102, 48);
        }
        internal static string DecodeAt5926Len30() {
            // Bytes 5926 to 5956, the tail of the 38-byte slice at 5918.
            return Encoding.GetString(Blob, 5926, 30);
        }
        internal static string DecodeAt5008Len28() {
            // Bytes 5008 to 5036, the tail of the 36-byte slice at 5000.
            return Encoding.GetString(Blob, 5008, 28);
        }
        internal static string DecodeAt12792Len30() {
            return Encoding.GetString(Blob, 12792, 30);
        }
        internal static string DecodeAt4348Len24() {
            // Bytes 4348 to 4372, the tail of the 32-byte slice at 4340.
            return Encoding.GetString(Blob, 4348, 24);
        }
        /// <summary>
        /// Bytes 11582 to 11630. It ends where the 30-byte slice at 11600 would, and the 40-byte
        /// slice at 11630 starts right after it.
        /// </summary>
        internal static string DecodeAt11582Len48() {
            return Encoding.GetString(Blob, 11582, 48);
        }
        internal static string DecodeAt10596Len34() {
            // Bytes 10596 to 10630. The eight-byte slice at 10588 ends where it starts.
            return Encoding.GetString(Blob, 10596, 34);
        }
        internal static string DecodeAt9948Len24() {
            return Encoding.GetString(Blob, 9948, 24);
        }
        internal static string DecodeAt9542Len32() {
            // Bytes 9542 to 9574. The 20-byte slice at 9574 starts where this slice and the
            // 24-byte slice at 9550 both end.
            return Encoding.GetString(Blob, 9542, 32);
        }
        internal static string DecodeAt8768Len30() {
            return Encoding.GetString(Blob, 8768, 30);
        }
        internal static string DecodeAt8290Len38() {
            return Encoding.GetString(Blob, 8290, 38);
        }
        internal static string DecodeAt7280Len38() {
            return Encoding.GetString(Blob, 7280, 38);
        }
        internal static string DecodeAt6594Len36() {
            return Encoding.GetString(Blob, 6594, 36);
        }
        internal static string DecodeAt5918Len38() {
            return Encoding.GetString(Blob, 5918, 38);
        }
        internal static string DecodeAt5000Len36() {
            return Encoding.GetString(Blob, 5000, 36);
        }
        internal static string DecodeAt4340Len32() {
            return Encoding.GetString(Blob, 4340, 32);
        }
        internal static string DecodeAt3596Len16() {
            return Encoding.GetString(Blob, 3596, 16);
        }
        internal static string DecodeAt2764Len22() {
            return Encoding.GetString(Blob, 2764, 22);
        }
        internal static string DecodeAt2196Len42() {
            // Bytes 2196 to 2238, directly after the 176-byte slice at 2020.
            return Encoding.GetString(Blob, 2196, 42);
        }
        internal static string DecodeAt1440Len18() {
            return Encoding.GetString(Blob, 1440, 18);
        }
        internal static string DecodeAt18464Len22() {
            // Bytes 18464 to 18486, the last link of the run that starts at 18088.
            return Encoding.GetString(Blob, 18464, 22);
        }
        internal static string DecodeAt6732Len20() {
            return Encoding.GetString(Blob, 6732, 20);
        }
        internal static string DecodeAt390Len30() {
            // Bytes 390 to 420, between the ten-byte slice at 380 and the 20-byte slice at 420.
            return Encoding.GetString(Blob, 390, 30);
        }
        /// <summary>
        /// The only slice starting at byte 0, spanning bytes 0 to 28. DecodeAt28Len24 and
        /// DecodeAt28Len2 start where it ends.
        /// </summary>
        internal static string DecodeAt0Len28() {
            return Encoding.GetString(Blob, 0, 28);
        }
        internal static string DecodeAt34748Len18() {
            // Bytes 34748 to 34766. The slices at 34766, 34794 and 34824 continue without a gap to
            // 34848, where the four-byte entries begin.
            return Encoding.GetString(Blob, 34748, 18);
        }
        internal static string DecodeAt100Len2() {
            return Encoding.GetString(Blob, 100, 2);
        }
        internal static string DecodeAt34434Len22() {
            return Encoding.GetString(Blob, 34434, 22);
        }
        internal static string DecodeAt4250Len34() {
            return Encoding.GetString(Blob, 4250, 34);
        }
        internal static string DecodeAt8994Len12() {
            return Encoding.GetString(Blob, 8994, 12);
        }
        internal static string DecodeAt34034Len16() {
            return Encoding.GetString(Blob, 34034, 16);
        }
        internal static string DecodeAt19538Len18() {
            return Encoding.GetString(Blob, 19538, 18);
        }
        internal static string DecodeAt33476Len22() {
            // Bytes 33476 to 33498, the end of the run that starts at 32948.
            return Encoding.GetString(Blob, 33476, 22);
        }
        internal static string DecodeAt1984Len20() {
            return Encoding.GetString(Blob, 1984, 20);
        }
        internal static string DecodeAt32820Len42() {
            // Bytes 32820 to 32862, between the 14-byte slice at 32806 and the 20-byte slice at
            // 32862.
            return Encoding.GetString(Blob, 32820, 42);
        }
        internal static string DecodeAt31966Len28() {
            // Bytes 31966 to 31994, the end of the run 31914 to 31994.
            return Encoding.GetString(Blob, 31966, 28);
        }
        internal static string DecodeAt24890Len22() {
            return Encoding.GetString(Blob, 24890, 22);
        }
        internal static string DecodeAt31120Len16() {
            // Bytes 31120 to 31136, the last 16 bytes of the 34-byte slice at 31102. Both end at
            // 31136.
            return Encoding.GetString(Blob, 31120, 16);
        }
        internal static string DecodeAt34400Len34() {
            return Encoding.GetString(Blob, 34400, 34);
        }
        internal static string DecodeAt31102Len34() {
            return Encoding.GetString(Blob, 31102, 34);
        }
        internal static string DecodeAt30478Len20() {
            return Encoding.GetString(Blob, 30478, 20);
        }
        internal static string DecodeAt11670Len32() {
            return Encoding.GetString(Blob, 11670, 32);
        }
        internal static string DecodeAt21402Len28() {
            // Bytes 21402 to 21430, inside the run 21386 to 21476.
            return Encoding.GetString(Blob, 21402, 28);
        }
        internal static string DecodeAt29878Len28() {
            return Encoding.GetString(Blob, 29878, 28);
        }
        internal static string DecodeAt24176Len26() {
            return Encoding.GetString(Blob, 24176, 26);
        }
        internal static string DecodeAt23140Len16() {
            // Bytes 23140 to 23156, directly after the 16-byte slice at 23124.
            return Encoding.GetString(Blob, 23140, 16);
        }
        internal static string DecodeAt3128Len22() {
            return Encoding.GetString(Blob, 3128, 22);
        }
        internal static string DecodeAt18088Len46() {
            // Bytes 18088 to 18134, the first link of the run that ends at 18486.
            return Encoding.GetString(Blob, 18088, 46);
        }
        internal static string DecodeAt17036Len52() {
            return Encoding.GetString(Blob, 17036, 52);
        }
        internal static string DecodeAt14962Len48() {
            // Bytes 14962 to 15010, the first link of the run that ends at 15150.
            return Encoding.GetString(Blob, 14962, 48);
        }
        internal static string DecodeAt14164Len54() {
            return Encoding.GetString(Blob, 14164, 54);
        }
        internal static string DecodeAt16036Len46() {
            return Encoding.GetString(Blob, 16036, 46);
        }
        internal static string DecodeAt13686Len52() {
            return Encoding.GetString(Blob, 13686, 52);
        }
        internal static string DecodeAt25352Len24() {
            return Encoding.GetString(Blob, 25352, 24);
        }
        internal static string DecodeAt12388Len22() {
            return Encoding.GetString(Blob, 12388, 22);
        }
        internal static string DecodeAt2366Len34() {
            return Encoding.GetString(Blob, 2366, 34);
        }
        internal static string DecodeAt1696Len34() {
            return Encoding.GetString(Blob, 1696, 34);
        }
        internal static string DecodeAt21450Len26() {
            return Encoding.GetString(Blob, 21450, 26);
        }
        internal static string DecodeAt332Len26() {
            // Bytes 332 to 358. The 22-byte slice at 358 follows, starting a run that continues
            // through 380, 390 and 420 to 440.
            return Encoding.GetString(Blob, 332, 26);
        }
        internal static string DecodeAt35256Len22() {
            // Bytes 35256 to 35278. No other slice ends later, so for this accessor to succeed
            // Blob must hold at least 35278 bytes.
            return Encoding.GetString(Blob, 35256, 22);
        }
        internal static string DecodeAt18844Len28() {
            return Encoding.GetString(Blob, 18844, 28);
        }
        internal static string DecodeAt26212Len14() {
            return Encoding.GetString(Blob, 26212, 14);
        }
        internal static string DecodeAt18704Len24() {
            // Bytes 18704 to 18728, inside the 46-byte slice at 18690.
            return Encoding.GetString(Blob, 18704, 24);
        }
        internal static string DecodeAt17600Len34() {
            // Bytes 17600 to 17634, inside the 56-byte slice at 17586.
            return Encoding.GetString(Blob, 17600, 34);
        }
        internal static string DecodeAt16202Len36() {
            // Bytes 16202 to 16238, inside the 58-byte slice at 16188.
            return Encoding.GetString(Blob, 16202, 36);
        }
        internal static string DecodeAt15056Len38() {
            // Bytes 15056 to 15094, inside the 60-byte slice at 15042.
            return Encoding.GetString(Blob, 15056, 38);
        }
        internal static string DecodeAt13870Len32() {
            // Bytes 13870 to 13902, inside the 54-byte slice at 13856.
            return Encoding.GetString(Blob, 13870, 32);
        }
        internal static string DecodeAt11454Len40() {
            // Bytes 11454 to 11494, inside the 62-byte slice at 11440.
            return Encoding.GetString(Blob, 11454, 40);
        }
        internal static string DecodeAt26354Len46() {
            return Encoding.GetString(Blob, 26354, 46);
        }
        internal static string DecodeAt22800Len4() {
            return Encoding.GetString(Blob, 22800, 4);
        }
        /// <summary>
        /// Shares its start with DecodeAt23434Len40. That accessor reads the first 40 of these 56
        /// bytes.
        /// </summary>
        internal static string DecodeAt23434Len56() {
            return Encoding.GetString(Blob, 23434, 56);
        }
        internal static string DecodeAt34368Len18() {
            return Encoding.GetString(Blob, 34368, 18);
        }
        internal static string DecodeAt33446Len30() {
            return Encoding.GetString(Blob, 33446, 30);
        }
        /// <summary>
        /// Bytes 19358 to 19388. DecodeAt19374Len14 ends at the same byte, so it reads this slice's
        /// last 14 bytes. The 62-byte slice at 19388 begins right after.
        /// </summary>
        internal static string DecodeAt19358Len30() {
            return Encoding.GetString(Blob, 19358, 30);
        }
        /// <summary>
        /// Last 14 bytes of the 30-byte slice at 19358, ending at 19388.
        /// </summary>
        internal static string DecodeAt19374Len14() {
            return Encoding.GetString(Blob, 19374, 14);
        }
        internal static string DecodeAt34230Len20() {
            return Encoding.GetString(Blob, 34230, 20);
        }
        internal static string DecodeAt24106Len40() {
            return Encoding.GetString(Blob, 24106, 40);
        }
        /// <summary>
        /// Prefix of the 56-byte slice at 23434 (bytes 23434 to 23474).
        /// </summary>
        internal static string DecodeAt23434Len40() {
            return Encoding.GetString(Blob, 23434, 40);
        }
        internal static string DecodeAt4618Len12() {
            // Bytes 4618 to 4630, directly after the 12-byte slice at 4606.
            return Encoding.GetString(Blob, 4618, 12);
        }
        internal static string DecodeAt22298Len12() {
            return Encoding.GetString(Blob, 22298, 12);
        }
        internal static string DecodeAt25788Len30() {
            return Encoding.GetString(Blob, 25788, 30);
        }
        internal static string DecodeAt25920Len16() {
            return Encoding.GetString(Blob, 25920, 16);
        }
        internal static string DecodeAt26280Len20() {
            return Encoding.GetString(Blob, 26280, 20);
        }
        internal static string DecodeAt26740Len26() {
            return Encoding.GetString(Blob, 26740, 26);
        }
        internal static string DecodeAt420Len20() {
            return Encoding.GetString(Blob, 420, 20);
        }
        internal static string DecodeAt29680Len22() {
            // Bytes 29680 to 29702. The 32-byte slice at 29702 follows it.
            return Encoding.GetString(Blob, 29680, 22);
        }
        internal static string DecodeAt29376Len96() {
            return Encoding.GetString(Blob, 29376, 96);
        }
        internal static string DecodeAt27716Len28() {
            return Encoding.GetString(Blob, 27716, 28);
        }
        internal static string DecodeAt27258Len12() {
            // Bytes 27258 to 27270. The 108-byte slice at 27150 ends where it starts, and the
            // slices at 27270 and 27286 carry the run on to 27294.
            return Encoding.GetString(Blob, 27258, 12);
        }
        internal static string DecodeAt31410Len12() {
            return Encoding.GetString(Blob, 31410, 12);
        }
        /// <summary>
        /// Prefix of the 30-byte slice read by DecodeAt30736Len30. Both start at 30736.
        /// </summary>
        internal static string DecodeAt30736Len24() {
            return Encoding.GetString(Blob, 30736, 24);
        }
        /// <summary>
        /// Bytes 30736 to 30766. DecodeAt30736Len24 returns its first 24 bytes.
        /// </summary>
        internal static string DecodeAt30736Len30() {
            // The 32-byte slice at 30704 ends at 30736, so it and this slice read 30704 to 30766
            // without a gap.
            return Encoding.GetString(Blob, 30736, 30);
        }
        /// <summary>
        /// Prefix of DecodeAt22710Len22 (bytes 22710 to 22726 of 22710 to 22732).
        /// DecodeAt22732Len22 begins where the longer one ends.
        /// </summary>
        internal static string DecodeAt22710Len16() {
            return Encoding.GetString(Blob, 22710, 16);
        }
        /// <summary>
        /// Bytes 22710 to 22732. The 10-byte slice at 22696 ends at 22706, four bytes before this
        /// starts.
        /// </summary>
        internal static string DecodeAt22710Len22() {
            return Encoding.GetString(Blob, 22710, 22);
        }
        internal static string DecodeAt1298Len12() {
            // Bytes 1298 to 1310, inside the 94-byte slice at 1262.
            return Encoding.GetString(Blob, 1298, 12);
        }
        internal static string DecodeAt30082Len18() {
            return Encoding.GetString(Blob, 30082, 18);
        }
        internal static string DecodeAt32064Len18() {
            return Encoding.GetString(Blob, 32064, 18);
        }
        internal static string DecodeAt31946Len20() {
            return Encoding.GetString(Blob, 31946, 20);
        }
        internal static string DecodeAt380Len10() {
            return Encoding.GetString(Blob, 380, 10);
        }
        internal static string DecodeAt21386Len16() {
            return Encoding.GetString(Blob, 21386, 16);
        }
        /// <summary>
        /// Bytes 28 to 52. DecodeAt28Len2 reads the first two of these bytes.
        /// </summary>
        internal static string DecodeAt28Len24() {
            return Encoding.GetString(Blob, 28, 24);
        }
        /// <summary>
        /// Bytes 502 to 520. DecodeAt502Len2 reads its first two bytes.
        /// </summary>
        internal static string DecodeAt502Len18() {
            return Encoding.GetString(Blob, 502, 18);
        }
        /// <summary>
        /// Bytes 6872 to 6890. DecodeAt6872Len16 reads the first 16 of these bytes.
        /// </summary>
        internal static string DecodeAt6872Len18() {
            return Encoding.GetString(Blob, 6872, 18);
        }
        internal static string DecodeAt1356Len30() {
            // Bytes 1356 to 1386. The ten-byte slice at 1376 shares its last ten bytes, and the
            // 14-byte slice at 1386 starts where both end.
            return Encoding.GetString(Blob, 1356, 30);
        }
        internal static string DecodeAt22310Len26() {
            return Encoding.GetString(Blob, 22310, 26);
        }
        internal static string DecodeAt854Len2() {
            return Encoding.GetString(Blob, 854, 2);
        }
        internal static string DecodeAt31938Len8() {
            return Encoding.GetString(Blob, 31938, 8);
        }
        internal static string DecodeAt14536Len6() {
            return Encoding.GetString(Blob, 14536, 6);
        }
        internal static string DecodeAt1662Len4() {
            // Bytes 1662 to 1666, the last link of the run that starts at 1262.
            return Encoding.GetString(Blob, 1662, 4);
        }
        /// <summary>
        /// Bytes 1458 to 1464. Both accessors at 1464 begin where this ends.
        /// </summary>
        internal static string DecodeAt1458Len6() {
            return Encoding.GetString(Blob, 1458, 6);
        }
        internal static string DecodeAt1436Len4() {
            return Encoding.GetString(Blob, 1436, 4);
        }
        internal static string DecodeAt4792Len30() {
            // Bytes 4792 to 4822. The six-byte slice at 4806 lies inside it.
            return Encoding.GetString(Blob, 4792, 30);
        }
        internal static string DecodeAt4284Len28() {
            return Encoding.GetString(Blob, 4284, 28);
        }
        /// <summary>
        /// Bytes 3574 to 3596. DecodeAt3574Len4 and DecodeAt3574Len2 read its first four and first
        /// two bytes, and DecodeAt3596Len16 begins where it ends.
        /// </summary>
        internal static string DecodeAt3574Len22() {
            return Encoding.GetString(Blob, 3574, 22);
        }
        internal static string DecodeAt872Len2() {
            return Encoding.GetString(Blob, 872, 2);
        }
        /// <summary>
        /// First two bytes of the four-byte slice at 828 (DecodeAt828Len4).
        /// </summary>
        internal static string DecodeAt828Len2() {
            return Encoding.GetString(Blob, 828, 2);
        }
        internal static string DecodeAt24702Len76() {
            return Encoding.GetString(Blob, 24702, 76);
        }
        internal static string DecodeAt6348Len78() {
            return Encoding.GetString(Blob, 6348, 78);
        }
        internal static string DecodeAt8798Len104() {
            // Bytes 8798 to 8902, directly after the 22-byte and 30-byte slices that both end at
            // 8798.
            return Encoding.GetString(Blob, 8798, 104);
        }
        internal static string DecodeAt18690Len46() {
            return Encoding.GetString(Blob, 18690, 46);
        }
        internal static string DecodeAt17586Len56() {
            return Encoding.GetString(Blob, 17586, 56);
        }
        internal static string DecodeAt16188Len58() {
            return Encoding.GetString(Blob, 16188, 58);
        }
        internal static string DecodeAt15042Len60() {
            return Encoding.GetString(Blob, 15042, 60);
        }
        internal static string DecodeAt13856Len54() {
            return Encoding.GetString(Blob, 13856, 54);
        }
        internal static string DecodeAt12630Len56() {
            return Encoding.GetString(Blob, 12630, 56);
        }
        internal static string DecodeAt11440Len62() {
            return Encoding.GetString(Blob, 11440, 62);
        }
        internal static string DecodeAt32982Len68() {
            // Bytes 32982 to 33050. The 34-byte slice at 32948 ends where it starts.
            return Encoding.GetString(Blob, 32982, 68);
        }
        internal static string DecodeAt358Len2() {
            return Encoding.GetString(Blob, 358, 2);
        }
        internal static string DecodeAt18920Len12() {
            return Encoding.GetString(Blob, 18920, 12);
        }
        internal static string DecodeAt32948Len34() {
            return Encoding.GetString(Blob, 32948, 34);
        }
        internal static string DecodeAt12302Len30() {
            return Encoding.GetString(Blob, 12302, 30);
        }
        internal static string DecodeAt31914Len24() {
            return Encoding.GetString(Blob, 31914, 24);
        }
        internal static string DecodeAt9574Len20() {
            return Encoding.GetString(Blob, 9574, 20);
        }
        internal static string DecodeAt30784Len32() {
            return Encoding.GetString(Blob, 30784, 32);
        }
        internal static string DecodeAt30238Len28() {
            return Encoding.GetString(Blob, 30238, 28);
        }
        internal static string DecodeAt29702Len32() {
            return Encoding.GetString(Blob, 29702, 32);
        }
        internal static string DecodeAt34766Len28() {
            return Encoding.GetString(Blob, 34766, 28);
        }
        internal static string DecodeAt28766Len36() {
            return Encoding.GetString(Blob, 28766, 36);
        }
        internal static string DecodeAt28346Len32() {
            return Encoding.GetString(Blob, 28346, 32);
        }
        internal static string DecodeAt27452Len20() {
            return Encoding.GetString(Blob, 27452, 20);
        }
        internal static string DecodeAt27270Len16() {
            return Encoding.GetString(Blob, 27270, 16);
        }
        internal static string DecodeAt26664Len36() {
            return Encoding.GetString(Blob, 26664, 36);
        }
        internal static string DecodeAt25958Len30() {
            return Encoding.GetString(Blob, 25958, 30);
        }
        internal static string DecodeAt25710Len58() {
            return Encoding.GetString(Blob, 25710, 58);
        }
        internal static string DecodeAt24584Len54() {
            return Encoding.GetString(Blob, 24584, 54);
        }
        internal static string DecodeAt23712Len44() {
            return Encoding.GetString(Blob, 23712, 44);
        }
        internal static string DecodeAt22882Len40() {
            // Bytes 22882 to 22922. The eight-byte slice at 22874 ends where it starts.
            return Encoding.GetString(Blob, 22882, 40);
        }
        internal static string DecodeAt22576Len44() {
            // Bytes 22576 to 22620. The 16-byte slice at 22620 follows it.
            return Encoding.GetString(Blob, 22576, 44);
        }
        internal static string DecodeAt21638Len56() {
            return Encoding.GetString(Blob, 21638, 56);
        }
        internal static string DecodeAt21152Len40() {
            // Bytes 21152 to 21192. The 36-byte slice at 21116 ends where it starts.
            return Encoding.GetString(Blob, 21152, 40);
        }
        internal static string DecodeAt20532Len48() {
            return Encoding.GetString(Blob, 20532, 48);
        }
        internal static string DecodeAt19660Len44() {
            return Encoding.GetString(Blob, 19660, 44);
        }
        internal static string DecodeAt34050Len16() {
            return Encoding.GetString(Blob, 34050, 16);
        }
        internal static string DecodeAt33700Len34() {
            // Bytes 33700 to 33734. The 56-byte slice at 33644 ends where it starts.
            return Encoding.GetString(Blob, 33700, 34);
        }
        /// <summary>
        /// Bytes 2620 to 2636. DecodeAt2620Len14 reads its first 14 bytes.
        /// </summary>
        internal static string DecodeAt2620Len16() {
            return Encoding.GetString(Blob, 2620, 16);
        }
        internal static string DecodeAt15790Len32() {
            return Encoding.GetString(Blob, 15790, 32);
        }
        internal static string DecodeAt8056Len26() {
            return Encoding.GetString(Blob, 8056, 26);
        }
        internal static string DecodeAt960Len20() {
            return Encoding.GetString(Blob, 960, 20);
        }
        internal static string DecodeAt34824Len24() {
            // Bytes 34824 to 34848. The first four-byte entry, DefaultSettingsMarker, begins at
            // 34848, right where this one ends.
            return Encoding.GetString(Blob, 34824, 24);
        }
        /// <summary>
        /// Prefix of the 16-byte slice at 2620.
        /// </summary>
        internal static string DecodeAt2620Len14() {
            return Encoding.GetString(Blob, 2620, 14);
        }
        internal static string DecodeAt23814Len18() {
            return Encoding.GetString(Blob, 23814, 18);
        }
        internal static string DecodeAt22874Len8() {
            return Encoding.GetString(Blob, 22874, 8);
        }
        internal static string DecodeAt5410Len58() {
            return Encoding.GetString(Blob, 5410, 58);
        }
        internal static string DecodeAt6770Len76() {
            // Bytes 6770 to 6846, followed by the slices at 6846 and 6856 up to 6862.
            return Encoding.GetString(Blob, 6770, 76);
        }
        internal static string DecodeAt5244Len124() {
            // Bytes 5244 to 5368. Apart from the 220-byte, the 200-byte and the 176-byte slices,
            // 124 is the largest count used here.
            return Encoding.GetString(Blob, 5244, 124);
        }
        internal static string DecodeAt7472Len30() {
            return Encoding.GetString(Blob, 7472, 30);
        }
        internal static string DecodeAt10354Len20() {
            return Encoding.GetString(Blob, 10354, 20);
        }
        internal static string DecodeAt106Len2() {
            // Bytes 106 to 108. The two-byte slice at 104 ends where it starts.
            return Encoding.GetString(Blob, 106, 2);
        }
        internal static string DecodeAt10588Len8() {
            return Encoding.GetString(Blob, 10588, 8);
        }
        internal static string DecodeAt33644Len56() {
            return Encoding.GetString(Blob, 33644, 56);
        }
        /// <summary>
        /// Lies inside the 16-byte slice at 3596 (bytes 3600 to 3604 of 3596 to 3612).
        /// </summary>
        internal static string DecodeAt3600Len4() {
            return Encoding.GetString(Blob, 3600, 4);
        }
        internal static string DecodeAt13104Len14() {
            return Encoding.GetString(Blob, 13104, 14);
        }
        /// <summary>
        /// Bytes 13090 to 13120. DecodeAt13104Len14 reads bytes 13104 to 13118 from inside it, and
        /// the six-byte slice at 13084 ends where this one starts.
        /// </summary>
        internal static string DecodeAt13090Len30() {
            return Encoding.GetString(Blob, 13090, 30);
        }
        /// <summary>
        /// First two bytes of the slices at 3574, read on their own.
        /// </summary>
        internal static string DecodeAt3574Len2() {
            return Encoding.GetString(Blob, 3574, 2);
        }
        internal static string DecodeAt12348Len6() {
            return Encoding.GetString(Blob, 12348, 6);
        }
        internal static string DecodeAt130Len2() {
            return Encoding.GetString(Blob, 130, 2);
        }
        internal static string DecodeAt12294Len8() {
            // Bytes 12294 to 12302, the first link of the run that ends at 12410.
            return Encoding.GetString(Blob, 12294, 8);
        }
        internal static string DecodeAt15470Len32() {
            return Encoding.GetString(Blob, 15470, 32);
        }
        /// <summary>
        /// First two bytes of the 18-byte slice at 502.
        /// </summary>
        internal static string DecodeAt502Len2() {
            return Encoding.GetString(Blob, 502, 2);
        }
        /// <summary>
        /// Bytes 14908 to 14912. DecodeAt14904Len4 covers the four bytes just before, so the two
        /// are adjacent and do not overlap.
        /// </summary>
        internal static string DecodeAt14908Len4() {
            return Encoding.GetString(Blob, 14908, 4);
        }
        internal static string DecodeAt14904Len4() {
            return Encoding.GetString(Blob, 14904, 4);
        }
        internal static string DecodeAt14656Len16() {
            return Encoding.GetString(Blob, 14656, 16);
        }
        internal static string DecodeAt22620Len16() {
            return Encoding.GetString(Blob, 22620, 16);
        }
        internal static string DecodeAt23832Len14() {
            return Encoding.GetString(Blob, 23832, 14);
        }
        /// <summary>
        /// First two bytes of the 24-byte slice at 28.
        /// </summary>
        internal static string DecodeAt28Len2() {
            return Encoding.GetString(Blob, 28, 2);
        }
        internal static string DecodeAt104Len2() {
            return Encoding.GetString(Blob, 104, 2);
        }
        internal static string DecodeAt18236Len6() {
            return Encoding.GetString(Blob, 18236, 6);
        }
        internal static string DecodeAt4806Len6() {
            // Bytes 4806 to 4812, inside the 30-byte slice at 4792.
            return Encoding.GetString(Blob, 4806, 6);
        }
        /// <summary>
        /// Lies inside the 32-byte slice at 16156 (bytes 16162 to 16168 of 16156 to 16188).
        /// </summary>
        internal static string DecodeAt16162Len6() {
            return Encoding.GetString(Blob, 16162, 6);
        }
        internal static string DecodeAt17818Len68() {
            return Encoding.GetString(Blob, 17818, 68);
        }
        /// <summary>
        /// Bytes 16156 to 16188. The 58-byte slice at 16188 starts where this ends, and that one
        /// ends at 16246, where the 72-byte slice begins.
        /// </summary>
        internal static string DecodeAt16156Len32() {
            return Encoding.GetString(Blob, 16156, 32);
        }
        internal static string DecodeAt21430Len20() {
            return Encoding.GetString(Blob, 21430, 20);
        }
        internal static string DecodeAt21222Len24() {
            return Encoding.GetString(Blob, 21222, 24);
        }
        internal static string DecodeAt21004Len30() {
            return Encoding.GetString(Blob, 21004, 30);
        }
        internal static string DecodeAt21116Len36() {
            return Encoding.GetString(Blob, 21116, 36);
        }
        internal static string DecodeAt20076Len28() {
            return Encoding.GetString(Blob, 20076, 28);
        }
        internal static string DecodeAt20424Len28() {
            return Encoding.GetString(Blob, 20424, 28);
        }
        internal static string DecodeAt32806Len14() {
            return Encoding.GetString(Blob, 32806, 14);
        }
        internal static string DecodeAt19058Len22() {
            return Encoding.GetString(Blob, 19058, 22);
        }
        internal static string DecodeAt22732Len22() {
            // Bytes 22732 to 22754, directly after the 22-byte slice at 22710.
            return Encoding.GetString(Blob, 22732, 22);
        }
        internal static string DecodeAt18798Len18() {
            return Encoding.GetString(Blob, 18798, 18);
        }
        internal static string DecodeAt15528Len12() {
            return Encoding.GetString(Blob, 15528, 12);
        }
        internal static string DecodeAt23390Len14() {
            return Encoding.GetString(Blob, 23390, 14);
        }
        internal static string DecodeAt23124Len16() {
            return Encoding.GetString(Blob, 23124, 16);
        }
        /// <summary>
        /// Bytes 358 to 380. DecodeAt358Len2 reads its first two bytes, and DecodeAt380Len10 begins
        /// where it ends.
        /// </summary>
        internal static string DecodeAt358Len22() {
            return Encoding.GetString(Blob, 358, 22);
        }
        internal static string DecodeAt22452Len18() {
            return Encoding.GetString(Blob, 22452, 18);
        }
        internal static string DecodeAt22278Len20() {
            return Encoding.GetString(Blob, 22278, 20);
        }
        internal static string DecodeAt23846Len12() {
            return Encoding.GetString(Blob, 23846, 12);
        }
        internal static string DecodeAt34356Len12() {
            return Encoding.GetString(Blob, 34356, 12);
        }
        internal static string DecodeAt3172Len4() {
            return Encoding.GetString(Blob, 3172, 4);
        }
        internal static string DecodeAt21632Len6() {
            return Encoding.GetString(Blob, 21632, 6);
        }
        internal static string DecodeAt1052Len14() {
            return Encoding.GetString(Blob, 1052, 14);
        }
        internal static string DecodeAt25196Len46() {
            return Encoding.GetString(Blob, 25196, 46);
        }
        internal static string DecodeAt27150Len108() {
            // Bytes 27150 to 27258, the first link of the run that ends at 27294.
            return Encoding.GetString(Blob, 27150, 108);
        }
        /// <summary>
        /// Bytes 27290 to 27294. It is the last four bytes of the eight-byte slice at 27286.
        /// </summary>
        internal static string DecodeAt27290Len4() {
            return Encoding.GetString(Blob, 27290, 4);
        }
        /// <summary>
        /// The largest slice, bytes 33226 to 33446. The 30-byte slice at 33446 starts where this
        /// one ends.
        /// </summary>
        internal static string DecodeAt33226Len220() {
            return Encoding.GetString(Blob, 33226, 220);
        }
        internal static string DecodeAt29180Len116() {
            return Encoding.GetString(Blob, 29180, 116);
        }
        /// <summary>
        /// Bytes 828 to 832. DecodeAt828Len2 reads its first two bytes.
        /// </summary>
        internal static string DecodeAt828Len4() {
            return Encoding.GetString(Blob, 828, 4);
        }
        /// <summary>
        /// Bytes 27286 to 27294. It ends at the same byte as the four-byte slice at 27290.
        /// </summary>
        internal static string DecodeAt27286Len8() {
            return Encoding.GetString(Blob, 27286, 8);
        }
        /// <summary>
        /// First link of the back-to-back chain from 34386 to 34748. It ends at 34394, where the
        /// six-byte slice starts.
        /// </summary>
        internal static string DecodeAt34386Len8() {
            // The 60-byte slice at 34296 and the 12-byte and 18-byte slices at 34356 and 34368
            // come right before this one, so the unbroken stretch begins at 34296.
            return Encoding.GetString(Blob, 34386, 8);
        }
        internal static string DecodeAt34296Len60() {
            return Encoding.GetString(Blob, 34296, 60);
        }
        internal static string DecodeAt30704Len32() {
            return Encoding.GetString(Blob, 30704, 32);
        }
        internal static string DecodeAt21212Len8() {
            // Bytes 21212 to 21220, two bytes short of the 24-byte slice at 21222.
            return Encoding.GetString(Blob, 21212, 8);
        }
        internal static string DecodeAt32156Len28() {
            return Encoding.GetString(Blob, 32156, 28);
        }
        internal static string DecodeAt6846Len10() {
            return Encoding.GetString(Blob, 6846, 10);
        }
        internal static string DecodeAt26Len2() {
            // Bytes 26 to 28, the last two bytes of the 28-byte slice at 0. Changing them changes
            // both results.
            return Encoding.GetString(Blob, 26, 2);
        }
        internal static string DecodeAt142Len2() {
            return Encoding.GetString(Blob, 142, 2);
        }
        internal static string DecodeAt366Len2() {
            // Bytes 366 to 368, inside the 22-byte slice at 358.
            return Encoding.GetString(Blob, 366, 2);
        }
        internal static string DecodeAt34794Len30() {
            return Encoding.GetString(Blob, 34794, 30);
        }
        internal static string DecodeAt31312Len34() {
            return Encoding.GetString(Blob, 31312, 34);
        }
        internal static string DecodeAt6856Len6() {
            return Encoding.GetString(Blob, 6856, 6);
        }
        internal static string DecodeAt32862Len20() {
            return Encoding.GetString(Blob, 32862, 20);
        }
        /// <summary>
        /// Bytes 34848 to 34852. From here to the end of the class, each accessor reads exactly
        /// four bytes, starting four after the one before, so this block covers 34848 to 35248 in
        /// 100 equal cells. Every offset is a literal, so a new entry belongs after the last cell,
        /// because inserting one in the middle would mean rewriting every later offset by hand.
        /// </summary>
        internal static string DefaultSettingsMarker() {
            return Encoding.GetString(Blob, 34848, 4);
        }
        /// <summary>
        /// Bytes 34852 to 34856, the second four-byte cell. It only returns decoded text, and
        /// nothing shown here compares it with the cells around it.
        /// </summary>
        internal static string DefaultSettingsMatchText() {
            return Encoding.GetString(Blob, 34852, 4);
        }
        internal static string DefaultSettingsMismatchText() {
            return Encoding.GetString(Blob, 34856, 4);
        }
        /// <summary>
        /// Bytes 34860 to 34864. The numbers in the ReadSegment names skip values, such as 020 and
        /// 040 to 046, but the offsets do not skip cells, so a name's number cannot be turned into
        /// its offset.
        /// </summary>
        internal static string ReadSegment001() {
            return Encoding.GetString(Blob, 34860, 4);
        }
        internal static string ReadSegment002() {
            return Encoding.GetString(Blob, 34864, 4);
        }
        internal static string ReadSegment003() {
            return Encoding.GetString(Blob, 34868, 4);
        }
        internal static string ReadSegment004() {
            return Encoding.GetString(Blob, 34872, 4);
        }
        internal static string ReadSegment005() {
            return Encoding.GetString(Blob, 34876, 4);
        }
        internal static string ReadSegment006() {
            return Encoding.GetString(Blob, 34880, 4);
        }
        internal static string ReadSegment007() {
            return Encoding.GetString(Blob, 34884, 4);
        }
        internal static string ReadSegment008() {
            return Encoding.GetString(Blob, 34888, 4);
        }
        internal static string ReadSegment009() {
            return Encoding.GetString(Blob, 34892, 4);
        }
        /// <summary>
        /// Bytes 34896 to 34900. Counting from ReadSegment001 at 34860, 34860 + 4 × 9 = 34896 holds
        /// here only because no number is skipped between 001 and 019.
        /// </summary>
        internal static string ReadSegment010() {
            return Encoding.GetString(Blob, 34896, 4);
        }
        internal static string ReadSegment011() {
            return Encoding.GetString(Blob, 34900, 4);
        }
        internal static string ReadSegment012() {
            return Encoding.GetString(Blob, 34904, 4);
        }
        internal static string ReadSegment013() {
            return Encoding.GetString(Blob, 34908, 4);
        }
        internal static string ReadSegment014() {
            return Encoding.GetString(Blob, 34912, 4);
        }
        internal static string ReadSegment015() {
            return Encoding.GetString(Blob, 34916, 4);
        }
        internal static string ReadSegment016() {
            return Encoding.GetString(Blob, 34920, 4);
        }
        internal static string ReadSegment017() {
            return Encoding.GetString(Blob, 34924, 4);
        }
        internal static string ReadSegment018() {
            return Encoding.GetString(Blob, 34928, 4);
        }
        internal static string ReadSegment019() {
            return Encoding.GetString(Blob, 34932, 4);
        }
        /// <summary>
        /// Bytes 34936 to 34940, directly after ReadSegment019 at 34932. No cell sits between them,
        /// even though the number 020 is skipped.
        /// </summary>
        internal static string ReadSegment021() {
            return Encoding.GetString(Blob, 34936, 4);
        }
        internal static string ReadSegment022() {
            return Encoding.GetString(Blob, 34940, 4);
        }
        internal static string ReadSegment023() {
            return Encoding.GetString(Blob, 34944, 4);
        }
        internal static string ReadSegment024() {
            return Encoding.GetString(Blob, 34948, 4);
        }
        internal static string ReadSegment025() {
            return Encoding.GetString(Blob, 34952, 4);
        }
        internal static string ReadSegment026() {
            return Encoding.GetString(Blob, 34956, 4);
        }
        internal static string ReadSegment027() {
            return Encoding.GetString(Blob, 34960, 4);
        }
        internal static string ReadSegment028() {
            return Encoding.GetString(Blob, 34964, 4);
        }
        internal static string ReadSegment029() {
            return Encoding.GetString(Blob, 34968, 4);
        }
        internal static string ReadSegment030() {
            return Encoding.GetString(Blob, 34972, 4);
        }
        internal static string ReadSegment031() {
            return Encoding.GetString(Blob, 34976, 4);
        }
        internal static string ReadSegment032() {
            return Encoding.GetString(Blob, 34980, 4);
        }
        internal static string ReadSegment033() {
            return Encoding.GetString(Blob, 34984, 4);
        }
        internal static string ReadSegment034() {
            return Encoding.GetString(Blob, 34988, 4);
        }
        internal static string ReadSegment035() {
            return Encoding.GetString(Blob, 34992, 4);
        }
        internal static string ReadSegment036() {
            return Encoding.GetString(Blob, 34996, 4);
        }
        internal static string ReadSegment037() {
            return Encoding.GetString(Blob, 35000, 4);
        }
        internal static string ReadSegment038() {
            return Encoding.GetString(Blob, 35004, 4);
        }
        internal static string ReadSegment039() {
            return Encoding.GetString(Blob, 35008, 4);
        }
        /// <summary>
        /// Bytes 35012 to 35016, directly after ReadSegment039 at 35008.
        /// </summary>
        internal static string ReadSegment047() {
            return Encoding.GetString(Blob, 35012, 4);
        }
        internal static string ReadSegment048() {
            return Encoding.GetString(Blob, 35016, 4);
        }
        internal static string ReadSegment049() {
            return Encoding.GetString(Blob, 35020, 4);
        }
        internal static string ReadSegment050() {
            return Encoding.GetString(Blob, 35024, 4);
        }
        internal static string ReadSegment052() {
            return Encoding.GetString(Blob, 35028, 4);
        }
        internal static string ReadSegment053() {
            return Encoding.GetString(Blob, 35032, 4);
        }
        internal static string ReadSegment054() {
            return Encoding.GetString(Blob, 35036, 4);
        }
        internal static string ReadSegment055() {
            return Encoding.GetString(Blob, 35040, 4);
        }
        internal static string ReadSegment056() {
            return Encoding.GetString(Blob, 35044, 4);
        }
        internal static string ReadSegment057() {
            return Encoding.GetString(Blob, 35048, 4);
        }
        internal static string ReadSegment058() {
            return Encoding.GetString(Blob, 35052, 4);
        }
        internal static string ReadSegment059() {
            return Encoding.GetString(Blob, 35056, 4);
        }
        internal static string ReadSegment060() {
            return Encoding.GetString(Blob, 35060, 4);
        }
        internal static string ReadSegment061() {
            return Encoding.GetString(Blob, 35064, 4);
        }
        /// <summary>
        /// Bytes 35068 to 35072, 14 cells after ReadSegment047 at 35012 (35012 + 56), not 15,
        /// because there is no ReadSegment051.
        /// </summary>
        internal static string ReadSegment062() {
            return Encoding.GetString(Blob, 35068, 4);
        }
        internal static string ReadSegment063() {
            return Encoding.GetString(Blob, 35072, 4);
        }
        internal static string ReadSegment064() {
            return Encoding.GetString(Blob, 35076, 4);
        }
        internal static string ReadSegment065() {
            return Encoding.GetString(Blob, 35080, 4);
        }
        internal static string ReadSegment066() {
            return Encoding.GetString(Blob, 35084, 4);
        }
        internal static string ReadSegment067() {
            return Encoding.GetString(Blob, 35088, 4);
        }
        internal static string ReadSegment068() {
            return Encoding.GetString(Blob, 35092, 4);
        }
        internal static string ReadSegment069() {
            return Encoding.GetString(Blob, 35096, 4);
        }
        internal static string ReadSegment070() {
            return Encoding.GetString(Blob, 35100, 4);
        }
        /// <summary>
        /// Bytes 35104 to 35108, directly after ReadSegment070 at 35100.
        /// </summary>
        internal static string ReadSegment084() {
            return Encoding.GetString(Blob, 35104, 4);
        }
        internal static string ReadSegment112() {
            return Encoding.GetString(Blob, 35108, 4);
        }
        internal static string ReadSegment140() {
            return Encoding.GetString(Blob, 35112, 4);
        }
        internal static string ReadSegment143() {
            return Encoding.GetString(Blob, 35116, 4);
        }
        internal static string ReadSegment145() {
            return Encoding.GetString(Blob, 35120, 4);
        }
        internal static string ReadSegment148() {
            return Encoding.GetString(Blob, 35124, 4);
        }
        internal static string ReadSegment151() {
            return Encoding.GetString(Blob, 35128, 4);
        }
        internal static string ReadSegment153() {
            return Encoding.GetString(Blob, 35132, 4);
        }
        internal static string ReadSegment155() {
            return Encoding.GetString(Blob, 35136, 4);
        }
        internal static string ReadSegment157() {
            return Encoding.GetString(Blob, 35140, 4);
        }
        internal static string ReadSegment159() {
            return Encoding.GetString(Blob, 35144, 4);
        }
        internal static string ReadSegment160() {
            return Encoding.GetString(Blob, 35148, 4);
        }
        internal static string ReadSegment162() {
            return Encoding.GetString(Blob, 35152, 4);
        }
        internal static string ReadSegment163() {
            return Encoding.GetString(Blob, 35156, 4);
        }
        internal static string ReadSegment166() {
            return Encoding.GetString(Blob, 35160, 4);
        }
        internal static string ReadSegment190() {
            return Encoding.GetString(Blob, 35164, 4);
        }
        internal static string ReadSegment191() {
            return Encoding.GetString(Blob, 35168, 4);
        }
        internal static string ReadSegment193() {
            return Encoding.GetString(Blob, 35172, 4);
        }
        internal static string ReadSegment194() {
            return Encoding.GetString(Blob, 35176, 4);
        }
        internal static string ReadSegment197() {
            return Encoding.GetString(Blob, 35180, 4);
        }
        internal static string ReadSegment198() {
            return Encoding.GetString(Blob, 35184, 4);
        }
        /// <summary>
        /// Bytes 35188 to 35192. Like every cell in this block, it begins exactly four bytes after
        /// the previous accessor's start.
        /// </summary>
        internal static string ReadSegment200() {
            return Encoding.GetString(Blob, 35188, 4);
        }
        internal static string ReadSegment201() {
            return Encoding.GetString(Blob, 35192, 4);
        }
        internal static string ReadSegment202() {
            return Encoding.GetString(Blob, 35196, 4);
        }
        internal static string ReadSegment203() {
            return Encoding.GetString(Blob, 35200, 4);
        }
        internal static string ReadSegment204() {
            return Encoding.GetString(Blob, 35204, 4);
        }
        /// <summary>
        /// Bytes 35208 to 35212. The nine accessors after it keep the same four-byte step up to
        /// 35248.
        /// </summary>
        internal static string StatusNameOk() {
            return Encoding.GetString(Blob, 35208, 4);
        }
        /// <summary>
        /// Bytes 35212 to 35216, the cell right after StatusNameOk.
        /// </summary>
        internal static string Ύ() {
            return Encoding.GetString(Blob, 35212, 4);
        }
        internal static string ε() {
            return Encoding.GetString(Blob, 35216, 4);
        }
        internal static string Ц() {
            return Encoding.GetString(Blob, 35220, 4);
        }
        internal static string Ч() {
            return Encoding.GetString(Blob, 35224, 4);
        }
        internal static string Ш() {
            return Encoding.GetString(Blob, 35228, 4);
        }
        internal static string Э() {
            return Encoding.GetString(Blob, 35232, 4);
        }
        internal static string п() {
            return Encoding.GetString(Blob, 35236, 4);
        }
        internal static string ы() {
            return Encoding.GetString(Blob, 35240, 4);
        }
        /// <summary>
        /// Bytes 35244 to 35248, the last four-byte cell. The 22-byte slice at 35256 starts eight
        /// bytes later, so bytes 35248 to 35256 are read by no accessor.
        /// </summary>
        internal static string і() {
            return Encoding.GetString(Blob, 35244, 4);
        }
    }
}
