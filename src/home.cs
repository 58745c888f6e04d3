/*
 * Home stage that registers itself as the static instance when constructed.
 */
using UnityEngine;

public class Home : Stage
{
    public static Home I;
    public Persistant_int latest_ask4rate;

    public Home()
    {
        I = this;
    }

    void Start()
    {
    }
}
