/*
 * A cooldown button type for the star-shortage popup, with no behaviour of its own.
 */
using GarmeRen;

public class StarLackCoolTimeButton : CoolTimeButton
{
}
