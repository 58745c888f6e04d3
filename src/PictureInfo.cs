/// <summary>
/// Plain data; Blocs starts null, and nothing ties it to Width or Height.
/// </summary>
public sealed class PictureInfo
{
    /// <summary>
    /// The width (in blocs) of the picture.
    /// </summary>
    public int Width;

    /// <summary>
    /// The height (in blocs) of the picture.
    /// </summary>
    public int Height;

    /// <summary>
    /// The blocs of the picture
    /// </summary>
    public PictureBlocInfo[] Blocs;
}
