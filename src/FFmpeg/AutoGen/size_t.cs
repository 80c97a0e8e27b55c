/*
 * Wraps one unsigned 32-bit integer as a named size type.
 */
namespace FFmpeg.AutoGen
{
    public struct size_t
    {
        public uint value;
    }
}
