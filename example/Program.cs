// The start: does the Unity engine's part for both scripts. It makes the scene's objects, fills
// the fields the Inspector would, calls Awake, Start and Update as the engine does, and prints
// what the scripts did.
//   layout WIDTH HEIGHT
//   parallax STEP...   (layer X,Y,Z | speed SX,SY | move DX,DY | add X,Y,Z | remove N |
//                       player X,Y,Z | camera X,Y,Z)
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {
    /// <summary>
    /// Finds an instance method by name, public or not, so a script's non-public Awake or Start can
    /// run; a name that is not found makes GetMethod return null and Invoke throw.
    /// </summary>
    static void Call(object script, string method) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(script, null);

    static Vector3 Parse(string text) {
        // The appended 0 fills z when only two values are given: "4,2" gives (4, 2, 0), and with
        // three values it is never read.
        var n = text.Split(',').Select(float.Parse).Append(0).ToArray();
        return new Vector3(n[0], n[1], n[2]);
    }

    static GameObject At(Vector3 position) {
        var gameObject = new GameObject();
        gameObject.transform.position = position;
        return gameObject;
    }

    static GameObject CameraAt(Vector3 position) {
        var gameObject = At(position);
        gameObject.AddComponent<Camera>();
        return gameObject;
    }

    /// <summary>
    /// Any first argument other than "layout" selects parallax mode, and the arguments after it are
    /// its steps.
    /// </summary>
    static void Main(string[] args) {
        if (args[0] == "layout")
            Layout(int.Parse(args[1]), int.Parse(args[2]));
        else
            Parallax(args.Skip(1).ToArray());
    }

    static void Layout(int width, int height) {
        Screen.width = width;
        Screen.height = height;
        var script = new DeviceCheckAndSetScale();
        var fields = typeof(DeviceCheckAndSetScale).GetFields(BindingFlags.Instance | BindingFlags.Public);
        int n = 0;
        foreach (var field in fields) {
            n++;
            // A Vector3 field gets (n, n, n) from its 1-based place in the field list, so no two
            // of them are equal; every other field gets a new Transform, which SetValue rejects
            // for a field that cannot hold one.
            field.SetValue(script, field.FieldType == typeof(Vector3) ? new Vector3(n, n, n) : new GameObject().transform);
        }
        Call(script, "Awake");
        Call(script, "Start");
        foreach (var field in fields.Where(f => f.FieldType == typeof(Transform))) {
            var transform = (Transform)field.GetValue(script);
            Console.WriteLine(field.Name + " " + transform.localPosition + " " + transform.localScale);
        }
    }

    static void Parallax(string[] steps) {
        // The layer array starts empty, not null, so that layer steps can append to it.
        var parallax = new EZParallax {
            mainCamera = CameraAt(new Vector3(0, 0, -10)),
            playerObj = At(new Vector3()),
            parallaxElements = new Transform[0]
        };
        bool started = false;
        // Steps come as keyword and value pairs; an unknown keyword does nothing, and a last
        // keyword with no value makes steps[i + 1] throw.
        for (int i = 0; i < steps.Length; i += 2) {
            string value = steps[i + 1];
            switch (steps[i]) {
                case "layer":
                    parallax.parallaxElements = parallax.parallaxElements.Append(At(Parse(value)).transform).ToArray();
                    break;
                case "speed":
                    var scalars = Parse(value);
                    parallax.parallaxSpeedScalarX = scalars.x;
                    parallax.parallaxSpeedScalarY = scalars.y;
                    break;
                case "move":
                    // Start runs once, just before the first move, so layer and speed steps given
                    // earlier are already set when it runs.
                    if (!started)
                        parallax.Start();
                    started = true;
                    var movement = Parse(value);
                    parallax.mainCamera.transform.position += movement;
                    // The velocity equals the move, because the tests show Update leaving the
                    // layers still while the velocity is zero.
                    parallax.mainCamera.GetComponent<Camera>().velocity = movement;
                    parallax.Update();
                    for (int k = 0; k < parallax.parallaxElements.Length; k++)
                        Console.WriteLine(k + " " + parallax.parallaxElements[k].position);
                    break;
                case "add":
                    parallax.AddNewParallaxingElement(At(Parse(value)).transform);
                    break;
                case "remove":
                    // The value is an index into the layer array as it stands at this step.
                    parallax.RemoveParallaxingElement(parallax.parallaxElements[int.Parse(value)]);
                    break;
                case "player":
                    parallax.AssignPlayer(At(Parse(value)), true);
                    break;
                case "camera":
                    parallax.AssignCamera(CameraAt(Parse(value)), true);
                    break;
            }
        }
    }
}
