/*
 * Times 10000 calls to an empty method, first through the delegate d and then directly. Each time
 * is printed in milliseconds, since DateTime ticks are 100 ns and dividing by 10000 gives ms.
 */
using UnityEngine;

public class DelegateCallTest : MonoBehaviour
{

    void Start()
    {
        d += DelCall;
        int loopCount = 10000;
        long time = System.DateTime.Now.Ticks;
        for (int i = 0; i < loopCount; i++)
            d();
        print("delegate call: " + (System.DateTime.Now.Ticks - time) / 10000f);
        d -= DelCall;
        time = System.DateTime.Now.Ticks;
        for (int i = 0; i < loopCount; i++)
            DelCall();
        print("direct call: " + (System.DateTime.Now.Ticks - time) / 10000f);
    }

    void DelCall()
    {
    }

    private delegate void del();

    private del d;

}
