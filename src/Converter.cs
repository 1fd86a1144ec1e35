/*
 * Converts integer and floating-point values between the machine's native byte order and a fixed
 * big- or little-endian order. Each Get method checks BitConverter.IsLittleEndian and either
 * returns the value unchanged or reverses its bytes. Applying the same method twice therefore
 * restores the original value. The private swapByteOrder overloads do the reversal with shifts and
 * masks for integers, and by reversing the byte array for double.
 */
using System;
using System.Linq;
using System.Text;
/// <summary>
/// Little endian是指低位字节排放在内存的低地址端，高位字节排放在内存的高地址端
/// Big endian是指低位字节排放在内存的高地址端，高位字节排放在内存的低地址端。
/// </summary>
public class Converter
{
    /// <summary>
    /// On a little-endian machine 0x12345678 becomes 0x78563412; on a big-endian machine it is
    /// returned unchanged.
    /// </summary>
    public static int GetBigEndian(int value) {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static UInt16 GetBigEndian(UInt16 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static UInt32 GetBigEndian(UInt32 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static Int64 GetBigEndian(Int64 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static Double GetBigEndian(Double value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static float GetBigEndian(float value)
    {
        if (BitConverter.IsLittleEndian)
        {
            // float has no swap overload, so its bits are reinterpreted as an int, swapped, and
            // reinterpreted back with no numeric conversion.
            return BitConverter.Int32BitsToSingle(swapByteOrder(BitConverter.SingleToInt32Bits(value)));
        }
        return value;
    }

    /// <summary>
    /// Mirrors GetBigEndian, swapping only on big-endian machines.
    /// </summary>
    public static int GetLittleEndian(int value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        return swapByteOrder(value);
    }

    public static UInt32 GetLittleEndian(UInt32 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        return swapByteOrder(value);
    }

    public static UInt16 GetLittleEndian(UInt16 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        return swapByteOrder(value);
    }

    public static Double GetLittleEndian(Double value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        return swapByteOrder(value);
    }

    private static Int32 swapByteOrder(Int32 value)
    {
        // Each byte moves to its mirrored position and is masked. The 0xff on the >> 24 term drops
        // the sign bits that an arithmetic shift copies in for a negative int.
        Int32 swap =
                (Int32)(
                        ((0xff & (value >> 24)) |
                         (0xff00 & (value >> 8)) |
                         (0xff0000 & (value << 8)) |
                         (0xff000000 & (value << 24)))
                        );
        return swap;
    }

    private static Int64 swapByteOrder(Int64 value)
    {
        // Shifting the unsigned value makes the right shifts logical, so no sign bits enter the
        // result before masking.
        UInt64 uvalue = (UInt64)value;
        UInt64 swap = (UInt64)(
                        ((0xFF & (uvalue >> 56)) |
                         (0xFF00 & (uvalue >> 40)) |
                         (0xFF0000 & (uvalue >> 24)) |
                         (0xFF000000 & (uvalue >> 8)) |
                         (0xFF00000000 & (uvalue << 8)) |
                         (0xFF0000000000 & (uvalue << 24)) |
                         (0xFF000000000000 & (uvalue << 40)) |
                         (0xFF00000000000000 & (uvalue << 56)))
                        );
        return (Int64)swap;
    }

    private static UInt16 swapByteOrder(UInt16 value)
    {
        UInt16 swap = (UInt16)(
                        ((0xff & (value >> 8)) |
                         (0xff00 & (value << 8)))
                        );
        return swap;
    }

    private static UInt32 swapByteOrder(UInt32 value)
    {
        UInt32 swap =
                (UInt32)(
                        ((0xff & (value >> 24)) |
                         (0xff00 & (value >> 8)) |
                         (0xff0000 & (value << 8)) |
                         (0xff000000 & (value << 24)))
                        );
        return swap;
    }

    private static Double swapByteOrder(Double value)
    {
        byte[] doubleArray;
        doubleArray = BitConverter.GetBytes(value);
        // Reversing all eight bytes of the IEEE 754 representation does for double what the
        // shift-and-mask swaps do for integers.
        Array.Reverse(doubleArray, 0, doubleArray.Length);
        return BitConverter.ToDouble(doubleArray, 0);
    }
}
