/// <summary>
/// Flags that scripts hand each other during a session; they are not saved.
/// </summary>
public class Variables
{
    public static bool isAttackCage;
    public static bool animalUnlock;
    public static bool isStealth;
    public static bool isAttackBuff;
    public static int unlockedAnimal;
}
