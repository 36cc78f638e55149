// Where UISpriteLanguage copies its sprite name: the UIButton on its own object (Button), else the parent's.
public enum TransitionPosition
{
    Button
}
