/// <summary>
/// Recipe categories that the development top window may open the recipe list on. The values
/// match RecipesListObject's categories (1 design, 2 development, 3 promotion), so DevelopTopWindow
/// clamps its tab index into BUY_GACHA..DEVELOP_TECHNOLOGY.
/// </summary>
public enum BASECATEGORY
{
	BUY_GACHA = 1,
	DEVELOP_TECHNOLOGY = 3,
}
