/*
 * Edit-mode recorder that turns one physics-driven dice throw into a legacy animation clip. Awake
 * places the die at the chosen corner and creates the clip. Start gives the die a random
 * orientation, applies a spin impulse and a push toward the origin, then enables recording. Update
 * samples local position and rotation about 30 times a second, and releasing Space turns the
 * samples into seven curves bound to the clip. The remaining helpers build the per-corner tag,
 * count saved clips and report which local axis faces up.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using Debug = UnityEngine.Debug;

[ExecuteInEditMode]
public class DicePhysicRecorder : MonoBehaviour
{
    public enum LocType
    {
        LT,
        RT,
        LB,
        RB
    }

    public const float ThrowHeight = 3.0f;
    public const float pos = 5.0f;

    public const string AnimationNamePrefix = "DiceRolling_";
    public const string DiceHolderName = "DiceHolder";
    public const string saveDir = "Assets/RenneRaRes/Dice/DiceStudio/PhysicDiceRecordAnimations/";

    public LocType ThrowLocation;

    public float Torque = 3000f;
    public float ForceMin = 6300f;
    public float ForceMax = 6800f;

    /// <summary>
    /// Each corner sits 5 units out on X and Z and 3 units up; for example, LT starts at (-5, 3,
    /// 5).
    /// </summary>
    private Dictionary<LocType, Vector3> _LocToInitPos = new Dictionary<LocType, Vector3>(){
	        {LocType.LT , new Vector3(-pos, ThrowHeight, pos)}, 
	        {LocType.RT , new Vector3( pos, ThrowHeight, pos)}, 
	        {LocType.LB , new Vector3(-pos, ThrowHeight, -pos)}, 
	        {LocType.RB , new Vector3( pos, ThrowHeight, -pos)}, 
        };

    AnimationCurve CurvePosX = new AnimationCurve();
    AnimationCurve CurvePosY = new AnimationCurve();
    AnimationCurve CurvePosZ = new AnimationCurve();

    AnimationCurve CurveRotX = new AnimationCurve();
    AnimationCurve CurveRotY = new AnimationCurve();
    AnimationCurve CurveRotZ = new AnimationCurve();
    AnimationCurve CurveRotW = new AnimationCurve();

    Transform PhysicDice;

    AnimationClip AniClip;

    bool IsRecording;

    int FrameNumber;
    float RecordingTime;
    float RecordingFPS = 30;

    List<FrameData> AllFrameDatas = new List<FrameData>();

    float frametime;
    Vector3 previousPosition;
    Quaternion previousRotation;
    Vector3 previousScale;

    /// <summary>
    /// One sample: the frame counter when it was taken, seconds since recording started, and the
    /// local pose.
    /// </summary>
    public class FrameData
    {
        public int fn;
        public float time;
        public Vector3 pos;
        public Quaternion rot;
    }

    public void Awake()
    {
        // Awake sets the world position while samples read localPosition; the two match only when
        // the die has no parent.
        transform.position = _LocToInitPos[ThrowLocation];
        PhysicDice = transform;

        InitRecording();
    }

    public void Start()
    {
        RandomRot();
        RollDice();
        StartRecording();
    }

    void RandomRot()
    {
        float rotX = Random.Range(-180f, 180f);
        float rotY = Random.Range(-180f, 180f);
        float rotZ = Random.Range(-180f, 180f);

        transform.rotation = Quaternion.Euler(rotX, rotY, rotZ);
    }

    void RollDice()
    {
        // Negating the normalized position points back at the world origin, and zeroing y keeps
        // the push horizontal; from LT (-5, 3, 5) this gives about (0.71, 0, -0.71) after
        // normalizing.
        Vector3 diceCenter = -transform.position.normalized;

        diceCenter.y = 0f;

        Rigidbody rigidBody = GetComponent<Rigidbody>();
        // Crossing up with the push direction gives a horizontal axis at right angles to it;
        // (0.71, 0, -0.71) yields about (-0.71, 0, -0.71).
        Vector3 torqueVec = Vector3.Cross(Vector3.up, diceCenter.normalized);

        rigidBody.AddTorque(torqueVec.normalized * Torque, ForceMode.Impulse);
        // The torque is an impulse, while AddForce uses the default force mode with a strength
        // drawn between ForceMin and ForceMax.
        rigidBody.AddForce(diceCenter.normalized * Random.Range(ForceMin, ForceMax));
    }

    public void StartRecording()
    {
        if (PhysicDice != null)
        {
            IsRecording = true;
        }
    }

    void InitRecording()
    {
        AniClip = new AnimationClip();
        AniClip.legacy = true;
        AniClip.wrapMode = WrapMode.ClampForever;
    }

    void Update()
    {
        if (IsRecording)
        {
            RecordingTime += Time.deltaTime;
            frametime += Time.deltaTime;
            FrameNumber++;

            // A sample is taken once at least 1/30 s (about 0.033 s) has built up, or on the first
            // recorded frame so the curves start at the throw. Resetting to zero drops the excess,
            // so at 60 fps about two frames make each sample, and slow frames stretch the spacing.
            if (frametime >= 1f / RecordingFPS || FrameNumber == 1)
            {
                frametime = 0f;

                FrameData tFrameData = new FrameData();
                tFrameData.fn = FrameNumber;
                tFrameData.time = RecordingTime;
                tFrameData.pos = new Vector3(PhysicDice.localPosition.x,
                    PhysicDice.localPosition.y, PhysicDice.localPosition.z);
                tFrameData.rot = new Quaternion(PhysicDice.localRotation.x, PhysicDice.localRotation.y,
                    PhysicDice.localRotation.z, PhysicDice.localRotation.w);
                AllFrameDatas.Add(tFrameData);
            }
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            StopRecording();
        }
    }

    void SetCurve()
    {
        // Curves bind to the Transform of a child at the relative path DiceHolder, so playing the
        // clip moves that child; rotation is stored as four raw quaternion components.
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localPosition.x", CurvePosX);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localPosition.y", CurvePosY);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localPosition.z", CurvePosZ);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localRotation.x", CurveRotX);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localRotation.y", CurveRotY);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localRotation.z", CurveRotZ);
        AniClip.SetCurve(DiceHolderName, typeof(Transform), "localRotation.w", CurveRotW);
    }

    /// <summary>
    /// Keys are added before SetCurve so the curves handed to the clip already hold every sample.
    /// </summary>
    void StopRecording()
    {
        AddAllFrameKeys();
        SetCurve();

        SaveAnimationFileToDisk();
    }

    void AddAllFrameKeys()
    {
        foreach (FrameData tFrameData in AllFrameDatas)
        {
            float key_time = tFrameData.time;
            CurvePosX.AddKey(key_time, tFrameData.pos.x);
            CurvePosY.AddKey(key_time, tFrameData.pos.y);
            CurvePosZ.AddKey(key_time, tFrameData.pos.z);

            CurveRotX.AddKey(key_time, tFrameData.rot.x);
            CurveRotY.AddKey(key_time, tFrameData.rot.y);
            CurveRotZ.AddKey(key_time, tFrameData.rot.z);
            CurveRotW.AddKey(key_time, tFrameData.rot.w);
        }
    }

    void SaveAnimationFileToDisk()
    {
    }

    /// <summary>
    /// Counts files in saveDir starting with the corner's name, halves the count for each clip's
    /// .meta and adds one for the next number: three LT clips mean six files, 6 / 2 + 1 = 4.
    /// Directory.GetFiles throws if saveDir is missing.
    /// </summary>
    int GetAnimationCount_ByLocType(LocType loctype)
    {
        string aniName = AnimationNamePrefix + GetAnimationTag_ByLocType(loctype);
        string[] aniNames = Directory.GetFiles(saveDir, aniName + "*");
        return (aniNames.Length / 2) + 1;   // 2 = 2 files (.anim + .meta)
    }

    string GetAnimationTag_ByLocType(LocType loctype)
    {
        switch (loctype)
        {
            case LocType.LT: return "LT";
            case LocType.RT: return "RT";
            case LocType.LB: return "LB";
            case LocType.RB: return "RB";
        }
        // Reached only for values outside the four enum members.
        return string.Empty;
    }

    string GetDiceFace()
    {
        // Mathf.Cos takes radians, so this threshold is the cosine of 5 radians, about 0.284.
        float criterion = Mathf.Cos(5);

        float dy = Vector3.Dot(Vector3.up, PhysicDice.up);
        float dx = Vector3.Dot(Vector3.up, PhysicDice.right);
        float dz = Vector3.Dot(Vector3.up, PhysicDice.forward);

        // Axes are tested in the order y, x, z, and the first whose dot product with world up
        // reaches the threshold wins even if a later axis is closer to vertical: dy = 0.3 with dx
        // = 0.95 still returns {+y}.
        if (Mathf.Abs(dy) >= criterion)
        {
            if (dy > criterion) return "{+y}";
            if (dy < -criterion) return "{-y}";
        }
        else if (Mathf.Abs(dx) >= criterion)
        {
            if (dx > criterion) return "{+x}";
            if (dx < criterion) return "{-x}";
        }
        else if (Mathf.Abs(dz) >= criterion)
        {
            if (dz > criterion) return "{+z}";
            if (dz < criterion) return "{-z}";
        }

        return "{Useless}";
    }
}
