/*
 * Renders 3D dice previews into a UI RawImage through a camera's render texture. SetTexture binds
 * the image once and sizes the texture. Init creates a GameDice under parentTransform for an id
 * not yet cached and keeps it in _diceList; PlayDice then hides every cached die and rolls the
 * chosen one with two random faces. Clear empties the list and unbinds the image, and runs again
 * on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_DicePreview_Renderer : MonoBehaviour
{
    public Transform parentTransform;
    public Camera renderTargetCamera;

    private RawImage _rImage;

    /// <summary>
    /// Cache entry pairing a dice id with its model name and created die; lookups match on diceID
    /// only.
    /// </summary>
    private struct DicePreviewData
    {
        public int diceID;
        public string modelName;
        public GameDice dice;

        //--------------------------------------------------------------------------------
        public DicePreviewData(int _dice_id, string _model_name, GameDice _dice)
        {
            diceID = _dice_id;
            modelName = _model_name;
            dice = _dice;
        }

        //--------------------------------------------------------------------------------
        public void Clear()
        {
            diceID = 0;
            modelName = string.Empty;
            dice = null;
        }
    }

    /// <summary>
    /// Holds at most one entry per id, because Init and AddDice both check for the id before
    /// CreateDice runs.
    /// </summary>
    private List<DicePreviewData> _diceList = new List<DicePreviewData>();

    //--------------------------------------------------------------
    private void OnDestroy()
    {
        Clear();
    }

    //--------------------------------------------------------------
    public void SetTexture(RawImage _raw_image)
    {
        // Binding happens only while _rImage is null; later calls neither replace the image nor
        // allocate a new texture until Clear resets it. A null argument leaves it unbound, so the
        // next call tries again.
        if (null == _rImage)
        {
            _rImage = _raw_image;

            if (null != _rImage && null != renderTargetCamera)
            {
                RectTransform rect = _rImage.GetComponent<RectTransform>();

                // The width is fixed at 512 and the height keeps the RawImage's aspect ratio: a
                // 400x300 rect gives 512 * 300 / 400 = 384, truncated to an int.
                int height = (int)((rect.sizeDelta.y * 512) / rect.sizeDelta.x);

                // 16-bit depth buffer with ARGB32 colour; the RawImage shows whatever the camera
                // renders into it.
                renderTargetCamera.targetTexture = new RenderTexture(512, height, 16, RenderTextureFormat.ARGB32);
                _rImage.texture = renderTargetCamera.targetTexture;
            }
        }
    }

    //--------------------------------------------------------------
    public void Clear()
    {
        int max = _diceList.Count;
        for (int i = 0; i < max; ++i)
        {
            _diceList[i].Clear();
        }

        _diceList.Clear();

        // With the image unbound, the next SetTexture call builds a new render texture.
        _rImage = null;
    }

    //--------------------------------------------------------------
    public void HideDice()
    {
        int max = _diceList.Count;
        for (int i = 0; i < max; ++i)
        {
            if (null != _diceList[i].dice)
            {
                _diceList[i].dice.HideDice();
            }
        }
    }

    //--------------------------------------------------------------
    public void Init(string _model_name, int _dice_id)
    {
        // A known id is rolled again without creating a second die.
        if (IsDiceData(_dice_id))
        {
            PlayDice(_dice_id);
        }
        else
        {
            AddDice(_dice_id, _model_name);
            PlayDice(_dice_id);
        }
    }

    //--------------------------------------------------------------
    public void PlayDice(int _dice_id)
    {
        HideDice();

        int index = FindIndex(_dice_id);
        // An unknown id returns -1, so every die is left hidden and nothing is rolled.
        if (0 <= index)
        {
            // Integer Random.Range excludes its upper bound, so each face is 1 to 6.
            _diceList[index].dice.Roll_Double(UnityEngine.Random.Range(1, 7), UnityEngine.Random.Range(1, 7));
        }
    }

    //--------------------------------------------------------------
    private void AddDice(int _dice_id, string _model_name)
    {
        if (0 < _diceList.Count)
        {
            if (false == IsDiceData(_dice_id))
            {
                CreateDice(_dice_id, _model_name);
            }
        }
        else
        {
            CreateDice(_dice_id, _model_name);
        }
    }

    //--------------------------------------------------------------
    private void CreateDice(int _dice_id, string _model_name)
    {
        GameDice dice = GameDice.CreateGameDice(_model_name, _dice_id, parentTransform);
        _diceList.Add(new DicePreviewData(_dice_id, _model_name, dice));
    }

    //--------------------------------------------------------------
    private int FindIndex(int _dice_id)
    {
        return _diceList.FindIndex(data => data.diceID == _dice_id);
    }

    //--------------------------------------------------------------
    private bool IsDiceData(int _dice_id)
    {
        return 0 <= FindIndex(_dice_id);
    }
}
