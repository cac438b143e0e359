// The start: the part of Unity's player that this game needs. It registers the scenes, loads "Login"
// and runs the frame loop in real time with the console in place of the screen and touch input.
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            Application.LoadLevel("Login");
            Engine.Run();
        }
    }
}
