// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: the sprites a sprite can show.
public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
}
