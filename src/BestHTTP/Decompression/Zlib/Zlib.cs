#define BESTHTTP_DISABLE_BUILT_IN_INFLATE
#define BESTHTTP_DISABLE_BUILT_IN_DEFLATE


namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// States are ordered from in-progress to finished. After FinishDone, no more input or output
    /// is accepted.
    /// </summary>
    internal enum BlockState
    {
        NeedMore,      // block not completed, need more input or more output
        BlockDone,     // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone     // finish done, accept no more input or output
    }

    /// <summary>
    /// Store, Fast and Slow pick the deflate routine. Store only copies data, while Slow spends
    /// more time for better compression.
    /// </summary>
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }

    /// <summary>
    /// Explicit nonzero values keep every flavor distinct from 0. default(ZlibStreamFlavor) matches
    /// no member.
    /// </summary>
    internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }

    /// <summary>
    /// An enum to specify the direction of transcoding - whether to compress or decompress.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Compresses the data.
        /// </summary>
        Compress,

        /// <summary>
        /// Decompresses the data.
        /// </summary>
        Decompress
    }

    /// <summary>
    /// Options for how the compression algorithm is executed.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default compression strategy.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The filtered compression strategy.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Huffman encoding only, without string matching.
        /// </summary>
        HuffmanOnly = 2
    }

    /// <summary>
    /// Describes how to flush the current compression or decompression operation.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        ///Used to indicate that there is nothing to flush.
        /// </summary>
        None,

        /// <summary>
        /// Partial flush.
        /// </summary>
        Partial,

        /// <summary>
        /// All pending output is flushed to the output buffer and the current
        /// deflate block is completed.
        ///</summary>
        Sync,

        /// <summary>
        /// All output is flushed as with <see cref="FlushType.Sync"/>, and the
        /// compression state is reset.
        ///</summary>
        Full,

        /// <summary>
        /// Pending input is processed and pending output is flushed.
        /// </summary>
        Finish,
    };
}
