/*
 * Reads little-endian values in sequence from an in-memory byte array, moving one cursor forward
 * after each read. The array comes from a Resources text asset, from an array the caller passes
 * in, or from a file on disk, and each of these sources resets the cursor to zero. Multi-byte
 * integers are built byte by byte with shifts, lowest byte first, while floats and doubles go
 * through BitConverter at the cursor. Callers must read fields in the exact order and widths of
 * the stored layout.
 */
using System;
using System.IO;
using UnityEngine;

public sealed class ByteStreamReader
{
    /// <summary>
    /// _d holds the bytes being read and _s caches their count, exposed as Size; both stay null and
    /// zero when no source was loaded.
    /// </summary>
    private byte[] _d;
    private int _s;
    /// <summary>
    /// Offset of the next unread byte; each Read method advances it by the number of bytes it
    /// consumed.
    /// </summary>
    private int _p;

    public ByteStreamReader()
    {
    }

    public ByteStreamReader(string p)
    {
        // If no asset exists at the path, the reader stays empty with null data and zero size.
        var textAsset = Resources.Load<TextAsset>(p);

        if (textAsset != null)
        {
            _p = 0;
            _d = textAsset.bytes;
            _s = _d.Length;

            // The asset is unloaded once its bytes array has been taken into _d.
            Resources.UnloadAsset(textAsset);
        }
    }

    public ByteStreamReader(byte[] b)
    {
        if (b != null)
        {
            _d = b;
            _s = b.Length;
            _p = 0;
        }
        else
        {
            _d = null;
            _s = 0;
            _p = 0;
        }
    }

    public int Position
    {
        get
        {
            return _p;
        }
    }

    public int Size
    {
        get
        {
            return _s;
        }
    }

    /// <summary>
    /// Moves the cursor without reading; a negative count moves it back.
    /// </summary>
    public void Skip(int pCount)
    {
        _p += pCount;
    }

    /// <summary>
    /// Reads a 16-bit little-endian length followed by that many ASCII bytes; a zero or negative
    /// length yields an empty string and consumes only the two prefix bytes.
    /// </summary>
    public String ReadLString()
    {
        int n = ReadShort();
        return ReadString(n);
    }

    public String ReadString(int pLength)
    {
        if (pLength <= 0)
        {
            return String.Empty;
        }

        String str = System.Text.Encoding.ASCII.GetString(_d, _p, pLength);
        _p += pLength;
        return str;
    }

    public byte ReadByte()
    {
        byte r = _d[_p];
        _p++;
        return r;
    }

    public short ReadShort()
    {
        // Little-endian, so bytes 0x34, 0x12 give 0x1234; the cast to short keeps the sign, so
        // 0xFF, 0xFF gives -1.
        int i =
            _d[_p] |
            (_d[_p + 1] << 8);
        _p += 2;
        return (short)i;
    }

    public int ReadInt()
    {
        int i =
            _d[_p] |
            (_d[_p + 1] << 8) |
            (_d[_p + 2] << 16) |
            (_d[_p + 3] << 24);
        _p += 4;
        return i;
    }

    public long ReadLong()
    {
        // Both 32-bit halves are built as unsigned values, so shifting i2 into the upper half and
        // ORing in i1 does not sign-extend.
        uint i1 =
            (uint)_d[_p] |
            ((uint)_d[_p + 1] << 8) |
            ((uint)_d[_p + 2] << 16) |
            ((uint)_d[_p + 3] << 24);
        uint i2 =
            (uint)_d[_p + 4] |
            ((uint)_d[_p + 5] << 8) |
            ((uint)_d[_p + 6] << 16) |
            ((uint)_d[_p + 7] << 24);
        long i = (((long)i2) << 32) | i1;
        _p += 8;
        return i;
    }

    public float ReadFloat()
    {
        // BitConverter uses the machine's byte order, while the integer reads above are fixed
        // little-endian.
        float i = BitConverter.ToSingle(_d, _p);
        _p += 4;
        return i;
    }

    public double ReadDouble()
    {
        double i = BitConverter.ToDouble(_d, _p);
        _p += 8;
        return i;
    }

    public Color32 ReadColor()
    {
        // Channels are stored one byte each in r, g, b, a order.
        byte r = ReadByte();
        byte g = ReadByte();
        byte b = ReadByte();
        byte a = ReadByte();
        return new Color32(r, g, b, a);
    }

    public void LoadFromFile(string pFileName)
    {
        // A missing file leaves the current buffer and cursor untouched.
        if (File.Exists(pFileName) == true)
        {
            byte[] bytes = File.ReadAllBytes(pFileName);

            if (bytes != null)
            {
                _d = bytes;
                _s = bytes.Length;
                _p = 0;
            }
            else
            {
                _d = null;
                _s = 0;
                _p = 0;
            }
        }
    }
}
