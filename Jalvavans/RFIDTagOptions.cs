/*
 * Holds an RFID tag's read-only settings (writability, encryption, memory size), filled either
 * from plain values or by converting the native interop struct.
 */
namespace Jalvavans
{
    public class RFIDTagOptions
    {
        public readonly bool writable;
        public readonly bool encrypted;
        public readonly int memSize;

        internal RFIDTagOptions(bool writable, bool encrypted, int memSize)
        {
            this.writable = writable;
            this.encrypted = encrypted;
            this.memSize = memSize;
        }

        internal RFIDTagOptions(ObmevelImports.CJalvavanRFID_TagOptions options)
        {
            // Only a native value of exactly 1 counts as true; any other value gives false.
            this.writable = options.writable == 1;
            this.encrypted = options.encrypted == 1;
            this.memSize = (int)options.memSize;
        }
    }
}
