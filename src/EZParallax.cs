/// <summary>
/// Moves a set of transforms in x and y whenever the camera moves, shifting each by a fraction of
/// the camera's travel that depends on its z distance from a player object. InitializeParallax
/// stores three things: the largest signed element depth beyond the player, each element's xy
/// offset from the camera, and the camera's start position. Update then places every element
/// relative to the camera using those values. Elements can be added or removed later, and the
/// offset array is kept index-aligned with the element array.
/// </summary>
[System.Serializable]
public class EZParallax : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject mainCamera;
    public UnityEngine.GameObject playerObj;
    public float parallaxSpeedScalarX = 1;
    public float parallaxSpeedScalarY = 1;
    public bool autoInitialize = true;
    public UnityEngine.Transform[] parallaxElements;
    /// <summary>
    /// Largest signed z distance of any element beyond the player. maxDistDiv holds its reciprocal,
    /// so each factor in Update is formed by multiplying.
    /// </summary>
    private float maxDist;
    private float maxDistDiv;
    private UnityEngine.Vector3 camStartVect;
    /// <summary>
    /// Each element's xy offset from the camera at setup, indexed in step with parallaxElements.
    /// Its z is zeroed so adding it never changes an element's depth.
    /// </summary>
    private UnityEngine.Vector3[] startingOffsets;
    /// <summary>
    /// Stays false until InitializeParallax runs, so Update does nothing before then.
    /// </summary>
    private bool initialized;
    public virtual void Start() {
        if (autoInitialize)
            InitializeParallax();
    }
    /// <summary>
    /// mainCamera, playerObj and parallaxElements must already be set, because depths, offsets and
    /// the camera start are all read from their current positions.
    /// </summary>
    public virtual void InitializeParallax() {
        EstablishMaxDistance();
        EstablishStartingPositionOffsets();
        camStartVect = mainCamera.transform.position;
        float num = parallaxSpeedScalarX;
        // A zero scalar would make that axis's computed coordinate zero, leaving only the stored
        // offset, so zero is replaced by 1.
        if (num == 0) {
            num = 1;
        }

        parallaxSpeedScalarX = num;
        num = parallaxSpeedScalarY;
        if (num == 0) {
            num = 1;
        }

        parallaxSpeedScalarY = num;
        initialized = true;
    }
    public virtual void Update() {
        int index;
        // Elements move only on frames where the Camera component reports a nonzero velocity.
        if (mainCamera.GetComponent<UnityEngine.Camera>().velocity != UnityEngine.Vector3.zero &&
            initialized) {
            index = 0;
            foreach (var element in parallaxElements) {
                if (element) {
                    var depth = UnityEngine.Mathf.Abs(element.position.z - playerObj.transform.position.z);
                    var cameraMoved = mainCamera.transform.position - camStartVect;
                    float factor;
                    // With maxDist 10 and the camera moved 4 in x from 0, an element at depth 5
                    // past the player gets factor 0.5, so x = 4 - 2 = 2. At depth 10 the factor is
                    // 0, so the element follows the camera fully. An element 5 in front of the
                    // player gets factor 1.5, giving x = -2, so it moves against the camera.
                    if (playerObj.transform.position.z > element.position.z)
                        factor = (maxDist + depth) * maxDistDiv;
                    else
                        factor = UnityEngine.Mathf.Abs((maxDist - depth) * maxDistDiv);
                    // The scalar multiplies the whole computed coordinate, not only the parallax
                    // shift.
                    var x = (mainCamera.transform.position.x - cameraMoved.x * factor) * parallaxSpeedScalarX;
                    var y = (mainCamera.transform.position.y - cameraMoved.y * factor) * parallaxSpeedScalarY;
                    element.position = new UnityEngine.Vector3(x, y, element.position.z) + startingOffsets[index];
                }

                // The index advances even for null slots so it stays matched to startingOffsets.
                index++;
            }
        }
    }

    public virtual void EstablishStartingPositionOffsets() {
        startingOffsets = new UnityEngine.Vector3[parallaxElements.Length];
        for (int i = 0; i < parallaxElements.Length; i++)
            if (parallaxElements[i]) {
                startingOffsets[i] = (parallaxElements[i].position - mainCamera.transform.position);
                startingOffsets[i].z = 0;
            }
    }

    public virtual void EstablishMaxDistance() {
        var array = new float[parallaxElements.Length];
        int index = 0;
        foreach (var element in parallaxElements) {
            if (element)
                array[index] = (element.position.z - playerObj.transform.position.z);
            index++;
        }

        UnityScript.Lang.Array valArray = new UnityScript.Lang.Array();
        valArray = ((UnityScript.Lang.Array)array);
        // The comparison returns the sign of y minus x, which sorts in descending order so
        // array[0] holds the largest difference.
        valArray.sort(new UnityScript.Lang.Array.Comparison((x, y) => System.Math.Sign((float)y - (float)x)));
        array = ((float[])valArray.ToBuiltin(typeof(float)));
        valArray.Clear();
        maxDist = array[0];
        maxDistDiv = (1 / maxDist);
    }

    public virtual void AssignPlayer(UnityEngine.GameObject targetPlayerObj, bool doInit) {
        playerObj = targetPlayerObj;
        if (doInit)
            InitializeParallax();
    }
    public virtual void AssignCamera(UnityEngine.GameObject targetCameraObj, bool doInit) {
        mainCamera = targetCameraObj;
        if (doInit)
            InitializeParallax();
    }
    public virtual void AddNewParallaxingElement(UnityEngine.Transform targetElement) {
        UnityScript.Lang.Array valArray = new UnityScript.Lang.Array();
        valArray = ((UnityScript.Lang.Array)parallaxElements);
        // Appending to both arrays keeps element i paired with offset i.
        valArray.Push(targetElement);
        parallaxElements = ((UnityEngine.Transform[])valArray.ToBuiltin(typeof(UnityEngine.Transform)));
        UnityScript.Lang.Array valArray2 = new UnityScript.Lang.Array();
        valArray2 = ((UnityScript.Lang.Array)startingOffsets);
        valArray2.Push(new UnityEngine.Vector3(
            (targetElement.position.x - mainCamera.transform.position.x),
            (targetElement.position.y - mainCamera.transform.position.y), 0));
        startingOffsets = ((UnityEngine.Vector3[])valArray2.ToBuiltin(typeof(UnityEngine.Vector3)));
        // Only a larger depth replaces the cached maximum. Existing offsets and camStartVect are
        // left unchanged.
        if ((targetElement.position.z - playerObj.transform.position.z) > maxDist) {
            maxDist = (targetElement.position.z - playerObj.transform.position.z);
            maxDistDiv = (1 / maxDist);
        }
    }

    public virtual void RemoveParallaxingElement(UnityEngine.Transform targetElement) {
        int index = 0;
        foreach (var element in parallaxElements) {
            if (element == targetElement) {
                UnityScript.Lang.Array valArray = new UnityScript.Lang.Array();
                valArray = ((UnityScript.Lang.Array)parallaxElements);
                valArray.RemoveAt(index);
                parallaxElements = ((UnityEngine.Transform[])valArray.ToBuiltin(typeof(UnityEngine.Transform)));
                UnityScript.Lang.Array valArray2 = new UnityScript.Lang.Array();
                valArray2 = ((UnityScript.Lang.Array)startingOffsets);
                valArray2.RemoveAt(index);
                startingOffsets =
                    ((UnityEngine.Vector3[])valArray2.ToBuiltin(typeof(UnityEngine.Vector3)));
                // The cached maximum is recomputed only when the removed element's depth equals it.
                if ((targetElement.position.z - playerObj.transform.position.z) == maxDist)
                    EstablishMaxDistance();
                // Only the first matching slot is removed.
                break;
            }

            index++;
        }
    }
}
