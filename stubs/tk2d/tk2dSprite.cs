// Stand-in for 2D Toolkit's sprite (tk2dSprite): a tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite {
}
