/*
 * Parses a picture layout from a binary Resources text asset with ByteStreamReader. The asset
 * holds three little-endian ints for width, height and bloc count, then for each bloc four ints
 * for X, Y, W and H followed by a length-prefixed ASCII name. The asset is unloaded after parsing.
 */
using UnityEngine;

public sealed class PictureBlocInfo
{
    public int X;
    public int Y;
    public int W;
    public int H;
    public string Name;
}

public sealed class PictureUtils
{
    public static PictureInfo LoadInfo(string pAssetName)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(pAssetName);
        ByteStreamReader bsr = new ByteStreamReader(textAsset.bytes);

        PictureInfo info = new PictureInfo();
        info.Width = bsr.ReadInt();
        info.Height = bsr.ReadInt();
        int blocs = bsr.ReadInt();

        info.Blocs = new PictureBlocInfo[blocs];

        for (int n = 0; n < blocs; ++n)
        {
            PictureBlocInfo bloc = new PictureBlocInfo();
            bloc.X = bsr.ReadInt();
            bloc.Y = bsr.ReadInt();
            bloc.W = bsr.ReadInt();
            bloc.H = bsr.ReadInt();
            bloc.Name = bsr.ReadLString();

            info.Blocs[n] = bloc;
        }
        
        Resources.UnloadAsset(textAsset);
        
        return info;
    }
    
}
