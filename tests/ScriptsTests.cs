/*
 * Checks both scripts with xUnit by building each scene by hand and making the engine's calls
 * directly. The layout theory fills every public instance field of DeviceCheckAndSetScale with
 * distinct values, runs Awake and checks which field each transform copied for a screen size. The
 * parallax facts build a scene with Scene, call Start, then shift the camera with Move and check
 * positions with AssertAt.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScriptsTests {
    static GameObject At(float x, float y, float z) {
        var gameObject = new GameObject();
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject CameraAt(float x, float y, float z) {
        var gameObject = At(x, y, z);
        gameObject.AddComponent<Camera>();
        return gameObject;
    }

    // Camera at (0, 0, -10), player at (0, 0, 0); by default layers behind the player, a missing
    // one, one halfway and one in front of the player.
    static EZParallax Scene(params Transform[] layers) => new EZParallax {
        mainCamera = CameraAt(0, 0, -10),
        playerObj = At(0, 0, 0),
        parallaxElements = layers.Length > 0 ? layers
            : new[] { At(1, 0, 10).transform, null, At(2, 1, 5).transform, At(3, 0, -2).transform }
    };

    /// <summary>
    /// Gives the camera a velocity equal to its move, since the first fact shows Update leaving
    /// layers still while the velocity is zero.
    /// </summary>
    static void Move(EZParallax parallax, float dx, float dy) {
        var movement = new Vector3(dx, dy, 0);
        parallax.mainCamera.transform.position += movement;
        parallax.mainCamera.GetComponent<Camera>().velocity = movement;
        parallax.Update();
    }

    static void AssertAt(Transform layer, float x, float y, float z) {
        Assert.Equal(x, layer.position.x, 4);
        Assert.Equal(y, layer.position.y, 4);
        Assert.Equal(z, layer.position.z, 4);
    }

    /// <summary>
    /// In "bg.S=bgIpad" the transform field bg must end with a localScale equal to the Vector3
    /// field bgIpad, and P checks localPosition instead; each row pairs a screen size with such
    /// assignments.
    /// </summary>
    [Theory]
    [InlineData(1536, 2048, "bg.S=bgIpad moreButton.P=moreButtonIpad topRight.P=topRightIpad bottom.S=bottomIPadS bottom.P=bottomIPadP heading.S=headIPadS brilliancy.S=brilliancyIPadS TutorialScreen.S=tutorialIPadS Objects.P=ObjectsIpad SettingsBg.S=bgIpad BackButtonSpotify.P=BackButtonSpotifyIPadP BgSpotify.S=BgSpotifyIPadS BackGame.P=BackButtonSpotifyIPadP BackFinish.P=BackButtonSpotifyIPadP FinishBg.S=bgIpad ContinueLabel.P=ContinueLabelIPadP ContinueLabel.S=ContinueLabelIPadS")]
    [InlineData(1080, 1920, "bg.S=bgIphone moreButton.P=moreButtonIphone topRight.P=topRightIphone bottom.S=bottomIPhoneS bottom.P=bottomIPhoneP heading.S=headingIPhoneS brilliancy.S=brilliancyIPhoneS TutorialScreen.S=tutorialIPhoneS Objects.P=ObjectsIphone SettingsBg.S=bgIphone BackButtonSpotify.P=BackButtonSpotifyIPhoneP BgSpotify.S=BgSpotifyIPhoneS BackGame.P=BackButtonSpotifyIPhoneP BackFinish.P=BackButtonSpotifyIPhoneP FinishBg.S=bgIphone ContinueLabel.P=ContinueLabelIPhoneP ContinueLabel.S=ContinueLabelIPhoneS")]
    public void LayoutGivesEveryTransformTheValueOfItsDevice(int width, int height, string expected) {
        Screen.width = width;
        Screen.height = height;
        var script = new DeviceCheckAndSetScale();
        var type = typeof(DeviceCheckAndSetScale);
        int n = 0;
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
            n++;
            // Distinct (n, n, n) values mean that a transform given the wrong field's value fails
            // its equality check.
            field.SetValue(script, field.FieldType == typeof(Vector3) ? new Vector3(n, n, n) : new GameObject().transform);
        }
        // Only Awake runs here, so every expected value must be set by then.
        type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
        foreach (var assignment in expected.Split(' ')) {
            var parts = assignment.Split('.', '=');
            var transform = (Transform)type.GetField(parts[0]).GetValue(script);
            Assert.Equal(type.GetField(parts[2]).GetValue(script), parts[1] == "S" ? transform.localScale : transform.localPosition);
        }
    }

    /// <summary>
    /// The parallax facts fit one rule: a layer ends at its position when Start ran or when it was
    /// added, plus the camera's displacement since Start or its assignment, times (layer z − player
    /// z) / (farthest z − player z). With the player at z 0, depths 10, 5 and −2 give ratios 1, 0.5
    /// and −0.2.
    /// </summary>
    [Fact]
    public void LayersMoveByTheirDepthOnlyWhileTheCameraMoves() {
        var parallax = Scene();
        var layers = parallax.parallaxElements;
        parallax.parallaxSpeedScalarX = 0;
        parallax.Start();
        parallax.mainCamera.transform.position = new Vector3(4, 2, -10);
        parallax.Update();
        AssertAt(layers[0], 1, 0, 10);
        parallax.mainCamera.GetComponent<Camera>().velocity = new Vector3(4, 2, 0);
        parallax.Update();
        AssertAt(layers[0], 5, 2, 10);
        AssertAt(layers[2], 4, 2, 5);
        // (3, 0) + (4, 2) × −0.2 = (2.2, −0.4), and the x share follows the ratio even though
        // parallaxSpeedScalarX is 0.
        AssertAt(layers[3], 2.2f, -0.4f, -2);
    }

    [Fact]
    public void FarthestLayerFollowsTheCameraWhenDepthsDifferByLessThanOne() {
        var farthest = At(0, 0, 10.7f).transform;
        var parallax = Scene(At(0, 0, 10.2f).transform, At(0, 0, 5).transform, farthest);
        parallax.Start();
        Move(parallax, 4, 0);
        AssertAt(farthest, 4, 0, 10.7f);
    }

    [Fact]
    public void AddedLayerMovesAndDeepensTheScene() {
        var parallax = Scene();
        parallax.Start();
        var added = At(0, 0, 20).transform;
        parallax.AddNewParallaxingElement(added);
        Move(parallax, 4, 2);
        AssertAt(added, 4, 2, 20);
        // Depth 20 becomes the farthest, so layers[0] gets ratio 10 / 20: (1, 0) + (4, 2) × 0.5 =
        // (3, 1).
        AssertAt(parallax.parallaxElements[0], 3, 1, 10);
    }

    [Fact]
    public void AddedAndRemovedLayersAreMeasuredFromThePlayersDepth() {
        var layer = At(0, 0, 10).transform;
        var parallax = Scene(layer);
        parallax.playerObj = At(0, 0, 5);
        parallax.Start();
        var added = At(0, 0, 15).transform;
        parallax.AddNewParallaxingElement(added);
        Move(parallax, 4, 0);
        AssertAt(added, 4, 0, 15);
        // Measured from the player's z of 5, the ratio is 5 / 10, so 4 × 0.5 = 2.
        AssertAt(layer, 2, 0, 10);
        parallax.RemoveParallaxingElement(added);
        Move(parallax, 1, 0);
        // Alone again, the layer has ratio 1 and sits at 0 + 5, the camera's whole displacement
        // since Start, not at 2 + 1.
        AssertAt(layer, 5, 0, 10);
    }

    [Fact]
    public void RemovingTheFarthestLayerKeepsTheOthersOffsets() {
        var parallax = Scene();
        var layers = parallax.parallaxElements;
        parallax.Start();
        Move(parallax, 4, 2);
        parallax.RemoveParallaxingElement(layers[0]);
        Move(parallax, 1, 0);
        Assert.Equal(new[] { null, layers[2], layers[3] }, parallax.parallaxElements);
        // layers[2] is now the farthest: (2, 1) + (5, 2) × 1 = (7, 3), while layers[3] gets (3, 0)
        // + (5, 2) × −2 / 5 = (1, −0.8).
        AssertAt(layers[2], 7, 3, 5);
        AssertAt(layers[3], 1, -0.8f, -2);
    }

    [Fact]
    public void LayersFollowTheAssignedPlayerAndCamera() {
        var parallax = Scene();
        var layers = parallax.parallaxElements;
        parallax.Start();
        parallax.AssignPlayer(At(0, 0, 5), true);
        parallax.AssignCamera(CameraAt(10, 0, -10), true);
        Move(parallax, 1, 0);
        // Displacement counts from the assigned camera's x of 10, so it is 1, and depths from the
        // new player's z of 5 give ratios 1, 0 and −7 / 5, hence x values 2, 2 and 1.6.
        AssertAt(layers[0], 2, 0, 10);
        AssertAt(layers[2], 2, 1, 5);
        AssertAt(layers[3], 1.6f, 0, -2);
    }
}
