/// <summary>
/// Movement speeds of an animal, filled by AttributeManager.
/// </summary>
public class AttributeBO
{
    public float walkSpeed;
    public float runSpeed;
}
