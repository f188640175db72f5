/*
 * Logs the object's bounds on Start, and logs each of the 256 byte-range characters mapped once
 * and twice through m. It also logs when its renderer becomes visible or invisible to a camera.
 */
using UnityEngine;

public class BecomeVisibleTest : MonoBehaviour
{

	void Start()
	{
        AE.Utils.print("COIN SIZE : " + AE.Utils.GetGameObjectBounds(transform));
        for (int i = 0; i < 256; i++)
        {
            char c = (char)i;
            AE.Utils.print(c + " -> " + m(c) + " -> " + m(m(c)));
        }
    }

    void OnBecameVisible()
    {
        char c = 'd';
        short t = (short)c;
        byte t2 = (byte)c;
        byte t3 = (byte)~(t2 >> 4);
        byte t4 = (byte)~(t2 << 4);
        byte t5 = (byte)(t3 + t4);
        short t6 = (short)(((t >> 8) << 8) + t5);
        char t7 = (char)((short)(((short)c >> 8 << 8) + (byte)(~((byte)(c) >> 4) + ~((byte)(c) << 4))));
        AE.Utils.print(" --------------> OnBecameVisible vvvvvv");
    }

    char m(char c)
    {
        // Keeps the high byte of c and replaces the low byte with the sum of the complements of
        // the low byte shifted right 4 and left 4, cut to a byte. For 'A' (65), ~4 + ~1040 =
        // -1046, whose low byte is 234.
        return (char)((short)(((short)c >> 8 << 8) + (byte)(~((byte)(c) >> 4) + ~((byte)(c) << 4))));
    }

    void OnBecameInvisible()
    {
        AE.Utils.print(" --------------> OnBecameInvisible ^^^^^^");
    }

}
