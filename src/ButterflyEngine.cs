/*
 * Animates a set of butterfly transforms flying away from an emitter point. ButterflyEngine wraps
 * each child of ButterflysRoot in a Butterfly, sorts them from highest to lowest and numbers them.
 * Each FixedUpdate it copies its inspector settings into Butterfly's static properties and
 * advances a shared 0–1 timeline that drives every Butterfly.Move. Butterflies start in turn by
 * id, so higher ones leave first. OnEnable rewinds the timeline and removes RandomRotation
 * components added in an earlier run.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Holds one butterfly's start pose and its own noise seed. Settings shared by all butterflies live
/// in static properties, which ButterflyEngine sets before each Move.
/// </summary>
public class Butterfly
{

    public Butterfly(Transform Srt, Transform EmitDirection)
    {
        srt = Srt;
        PosOrigin = Srt.position;
        RotOrigin = Srt.rotation;
        emitDirection = EmitDirection;
        transitionPercentage = 0;
        NoiseIniVector = new Vector3(Random.value, Random.value, Random.value);

        //Rename wings naming cos its importatn in extern maya process
        RenameControl(srt);
        AlreadyAnim = false;
    }
    public Transform srt { get; set; }
    public Transform emitDirection { get; set; }
    public static float flyAwayPosFactor { get; set; }
    public static float flyAwayOffset { get; set; }
    public Vector3 PosOrigin { get; set; }
    public Quaternion RotOrigin { get; set; }
    public static float TotalAnimDelay { get; set; }
    public float transitionPercentage { get; set; }
    public float id { get; set; }
    public static float nbButterfly { get; set; }
    public static AnimationCurve modulateTransition { get; set; }
    public Vector3 NoiseIniVector { get; set; }
    public static float DecelerateRandom { get; set; }
    public bool AlreadyAnim { get; set; }

    /// <summary>
    /// Only the root and its direct children are renamed. A child whose name starts with a wing
    /// prefix gets exactly that prefix, with any suffix removed.
    /// </summary>
    public void RenameControl(Transform root)
    {
        //name of root--------------------
        root.name = "Butterfly_srt";
        foreach (Transform go in root)
        {
            bool _Is_Control_L = go.name.StartsWith("butterfly_wing_X_L");
            bool _Is_Control_R = go.name.StartsWith("butterfly_wing_X_R");

            if (_Is_Control_L) { go.name = "butterfly_wing_X_L"; }
            if (_Is_Control_R) { go.name = "butterfly_wing_X_R"; }

        }
    }

    public void Move(float globalPercentage)
    {
        // Each id starts later by TotalAnimDelay/nbButterfly of the timeline. With delay 1, 4
        // butterflies, id 2 and global 0.5, the result is -0.5 + 1 = 0.5. At global 1, every id
        // reaches 1 when the delay is not negative.
        float transition = Mathf.Clamp01(((-TotalAnimDelay / nbButterfly) * id) + (globalPercentage * (TotalAnimDelay + 1)));
        float percentage = modulateTransition.Evaluate(transition);
        // RandomRotation is added only once per animation run. Reset clears the flag and removes
        // the component that was added.
        if (transition > 0 && !AlreadyAnim) {
            AlreadyAnim = true;
            RandomRotation randomRotation = srt.gameObject.AddComponent<RandomRotation>();
            randomRotation.speedRotation = 200;
            randomRotation.timeBeforeBegin = 0.5f;
        }

        //slow down this noise
        float noiseX = Mathf.PerlinNoise(Time.time / DecelerateRandom, NoiseIniVector.x) - 0.5f;
        float noiseY = Mathf.PerlinNoise(NoiseIniVector.y, Time.time / DecelerateRandom) - 0.5f;
        float noiseZ = Mathf.PerlinNoise(-Time.time / DecelerateRandom, NoiseIniVector.z) - 0.5f;
        var randomDir = new Vector3(noiseX, noiseY, noiseZ);

        //go far away
        srt.position = Vector3.Lerp(
                        this.PosOrigin,
                        this.PosOrigin +
                         ((this.PosOrigin - this.emitDirection.position).normalized * ((this.PosOrigin.y * flyAwayPosFactor) + flyAwayOffset)) +
                         randomDir,
                        percentage);
    }

    public void Reset()
    {
        AlreadyAnim = false;
        RandomRotation randomRotation = srt.GetComponent<RandomRotation>();
        if (randomRotation != null)
        {
            Object.Destroy(randomRotation);
        }
    }
}

public class ButterflyEngine : MonoBehaviour
{
    public List<Butterfly> AllButterFly = new List<Butterfly>();
    public Transform ButterflysRoot;
    public Transform EmitterDirection;
    public float FlyPosFactor;
    public float FlyPosOffset;
    public float TransitionTime;
    public float FlyDelay;
    public float DecelerateRandomPos = 10;
    private float animGlobalPercentage;
    public AnimationCurve modulateTransition;

    private void Awake()
    {
        //find all butterflies and add them in list
        foreach (Transform go in this.ButterflysRoot.transform)
        {
            AllButterFly.Add(new Butterfly(go, EmitterDirection));
        }

        // Sorting by start height before numbering gives the highest butterfly id 0, so it starts
        // first.
        AllButterFly = AllButterFly.OrderByDescending(bf => bf.PosOrigin.y).ToList();
        int count = 0;
        foreach (Butterfly bf in AllButterFly)
        {
            bf.id = count;
            count++;
        }
        animGlobalPercentage = 0;
    }

    private void OnEnable()
    {
        foreach (Butterfly bf in AllButterFly)
        {
            bf.Reset();
        }
        animGlobalPercentage = 0;
    }

    /// <summary>
    /// The statics are written on every step, so inspector edits apply live and Move reads them
    /// already set.
    /// </summary>
    void FixedUpdate()
    {
        //send DATA to Engine class
        Butterfly.flyAwayOffset = FlyPosOffset;
        Butterfly.DecelerateRandom = DecelerateRandomPos;
        Butterfly.flyAwayPosFactor = FlyPosFactor;
        Butterfly.TotalAnimDelay = FlyDelay;
        Butterfly.nbButterfly = AllButterFly.Count;
        Butterfly.modulateTransition = modulateTransition;

        //Anim timeline
        animGlobalPercentage += Time.deltaTime / TransitionTime;
        animGlobalPercentage = Mathf.Clamp01(animGlobalPercentage);

        //send time to engine and run butterfly
        foreach (Butterfly bf in AllButterFly)
        {
            bf.Move(animGlobalPercentage);
        }
    }
}
