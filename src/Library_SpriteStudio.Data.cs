// Stand-in for the SpriteStudio player library's data part of Library_SpriteStudio (the other
// half of this partial class; it must sit in the same assembly as src/Library_SpriteStudio.cs).
// Only the type that src/ names: the user data that the user-data callback receives.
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
