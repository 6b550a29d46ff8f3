/*
 * Names the two hashes that AppUtil.ChecksumGenerator can apply to a bitmap.
 */
namespace Dorverix.CafeMessenger.WpfControls.Enums {
    enum ChecksumAlgorithm {
        MD5 = 0x00,
        SHA1 = 0x01,
    }
}
