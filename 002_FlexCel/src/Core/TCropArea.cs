using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// Crops a picture.
/// </summary>
public class TCropArea: ICloneable
{
    /// <summary>
    /// Creates a new CropArea.
    /// </summary>
    public TCropArea()
    {
	}

	/// <summary>
	/// Creates a new CropArea with the specified values.
	/// </summary>
	public TCropArea(int aCropFromTop, int aCropFromBottom, int aCropFromLeft, int aCropFromRight )
	{
		// The values are stored as given, with no range check. 65536 is a full crop on that side.
		CropFromTop = aCropFromTop;
		CropFromBottom = aCropFromBottom;
		CropFromLeft = aCropFromLeft;
		CropFromRight = aCropFromRight;
	}

	///<summary>height and width for top and bottom portion to be cropped, specified in FixedTo65536 format. i.e. 65536 is cropping completely, 32768 is cropping half the picture and 0 no cropping </summary>
	public int CropFromTop
	{
		get{return fCropFromTop;}
		set{fCropFromTop = value;}
	}
    /// <summary>
    /// All four sides default to 0, which means no cropping.
    /// </summary>
    private int fCropFromTop = 0;

    ///<summary> height and width for top and bottom portion to be cropped, specified in FixedTo65536 format. i.e. 65536 is cropping completely, 32768 is cropping half the picture and 0 no cropping </summary>
	public int CropFromBottom
	{
		get{return fCropFromBottom;}
		set{fCropFromBottom = value;}
	}
    private int fCropFromBottom = 0;

    ///<summary> height and width for left and right portion to be cropped, specified in FixedTo65536 format. i.e. 65536 is cropping completely, 32768 is cropping half the picture and 0 no cropping </summary>
	public int CropFromLeft
	{
		get{return fCropFromLeft;}
		set{fCropFromLeft = value;}
	}
    private int fCropFromLeft = 0;

    ///<summary> height and width for left and right portion to be cropped, specified in FixedTo65536 format. i.e. 65536 is cropping completely, 32768 is cropping half the picture and 0 no cropping </summary>
	public int CropFromRight
	{
		get{return fCropFromRight;}
		set{fCropFromRight = value;}
	}
    private int fCropFromRight = 0;

    #region ICloneable Members
    ///<exclude/>
    public object Clone()
	{
		// A shallow copy is a full copy here, because the class holds only int fields.
		return this.MemberwiseClone();
	}

	#endregion
}
}
