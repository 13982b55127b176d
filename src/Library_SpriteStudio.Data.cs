// The data part of the SpriteStudio player library's Library_SpriteStudio (the other half of this
// partial class is in Library_SpriteStudio.cs). It holds only the user data that the user-data
// callback receives.
public static partial class Library_SpriteStudio
{
	public static partial class Data
	{
		// Userdata 어트리뷰트
		public class AttributeUserData
		{
		}
	}
}
