/*
 * Runs a tool matching game. A random character asks, through a speech bubble and a voice clip,
 * for one variant of its tool. The tool slots are shuffled: the first gets the asked character and
 * variant, and the rest get other characters with random variants. Clicking the right tool stops
 * sounds, hides the other tools and plays stars. A fade screen then covers the scene while the
 * next question is built and clears afterwards, until the character randomizer has no picks left
 * and die(1) ends the game. Wrong tools turn grayscale.
 */
using System;
using System.Collections.Generic;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;

/// <summary>
/// _soundDefinitions[c]._definitionClips[v] is the voice for character c with bubble variant v, so
/// the list follows the character order.
/// </summary>
[System.Serializable]
public class SoundDefinition
{
    public string _characterName;
    public AudioClip[] _definitionClips;
}

public class TheCraftGame : ZooMainGameScript
{
    public List<SoundDefinition> _soundDefinitions;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;

    public AudioClip[] _toolsClips;

    public GameObject _relistenButton;

    public ParticleSystemCleaner _starsFX;
        
    public ObjectSequence _bubbleSequence;
    public ObjectSequence _characterSequence;
    public ObjectSequence[] _toolsSequence;

    /// <summary>
    /// Applied only to the tool's own root sprite, not to its children.
    /// </summary>
    public Color _hoverColor;

    public Material _grayscaleMaterial;
    public Material _defaultMaterial;

    private Randomizer _characterRandom;
    private Randomizer _toolsRandom;

    private List<ObjectSequence> _clickedTools;

    private FadeScreen _fsScreen;
    private SoundManager _sManager;
    private List<SoundClip> _toolsSoundClips;

    private bool _canClick = true;
    private SoundClip _playingSoundClip;
    /// <summary>
    /// Set in DoAsk before the PlaySound call that uses it, so PlaySound must not run before the
    /// first DoAsk.
    /// </summary>
    private CraftCharacter character;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        _toolsSoundClips = new List<SoundClip>();

        foreach (AudioClip ac in _toolsClips)
        {
            _toolsSoundClips.Add(_sManager.addSound(ac));
        }

        foreach (ObjectSequence os in _toolsSequence)
        {
            os.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnToolClick;
        }

        _toolsRandom = new Randomizer(_toolsSequence[0].children, false);

        //Relisten Button
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        // Starts invisible; its events in FadeDone drive the swap between questions.
        _fsScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Layer9");
        _fsScreen.FadeEvent += FadeDone;

        _characterRandom = new Randomizer(_characterSequence.children, false);

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        DoAsk();
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && _canClick)
        {
            // A click while the voice is still playing is ignored, so it never restarts.
            if (_sManager.IsPlaying(_playingSoundClip))
                return;

            _sManager.Play(_playingSoundClip);
            // The character's second animator clip runs exactly as long as the voice clip.
            float duration = _playingSoundClip.Clip.length;
            character.PlayAnimation(duration);
        }
    }

    private void FadeDone(FadeScreen target, FadeState state)
    {
        // VISIBLE means the screen is fully covered, so the next question is built out of sight;
        // INVISIBLE means the screen has cleared.
        if(state == FadeState.VISIBLE)
        {
            DoAsk();
        }
        else if(state == FadeState.INVISIBLE)
        {
            _canClick = true;
        }
    }

    private void DoAsk()
    {
        int characterIndex = _characterRandom.getRandom(false);
        _characterSequence.setCurrentChildIndex(characterIndex);
        _bubbleSequence.setCurrentChildIndex(characterIndex);

        // Shuffles the slot objects themselves, so the correct tool, always slot 0, is a random
        // one of the tool objects.
        ArrayUtils.randomize(ref _toolsSequence);

        ObjectSequence rightTool = _toolsSequence[0];
        rightTool.setCurrentChildIndex(characterIndex);

        // The variant index is shared. Example: character 2 with variant 1 shows bubble child 2 at
        // variant 1, gives the right tool child 2 at variant 1, and plays
        // _soundDefinitions[2]._definitionClips[1].
        ObjectSequence bubbleSeq = _bubbleSequence.CurrentChild.GetComponent<ObjectSequence>();
        ObjectSequence toolSeq = rightTool.CurrentChild.GetComponent<ObjectSequence>();

        Randomizer bubbleRandom = new Randomizer(bubbleSeq.children, false);
        int randomIndex = bubbleRandom.getRandom(false);
        bubbleSeq.setCurrentChildIndex(randomIndex);
        toolSeq.setCurrentChildIndex(randomIndex);

        // The other slots take characters from a randomizer with the asked character added as a
        // block, and each shows a random variant.
        Randomizer randomizer = new Randomizer(_toolsSequence[0].children, false);
        randomizer.randomRule.addBlock(characterIndex);
        for (int i = 1; i < _toolsSequence.Length; i++)
        {
            ObjectSequence os = _toolsSequence[i];
            os.setCurrentChildIndex(randomizer.getRandom(false));
            os.CurrentChild.GetComponent<ObjectSequence>().setRandomCurrentChildIndex();
        }

        foreach (ObjectSequence item in _toolsSequence)
        {
            item.gameObject.SetActive(true);
            
            // Clears the grayscale from earlier wrong clicks and the hover tint left over from the
            // last question.
            SpriteRenderer[] renderers = item.GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer sr in renderers)
            {
                sr.material = _defaultMaterial;
            }

            OnHover(item.transform, Color.white);
        }

        _sManager.CleanUp();

        _playingSoundClip = _sManager.addSound(_soundDefinitions[characterIndex]._definitionClips[randomIndex], "SFX");
        _clickedTools = new List<ObjectSequence>();

        character = _characterSequence.CurrentChild.GetComponent<CraftCharacter>();
        _canClick = true;

        PlaySound(null, MouseEventType.CLICK);
    }

    private void OnToolClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            // A tool counts as right when it shows the character picked last, whatever variant it
            // shows.
            if (target.CurrentChildIndex == _characterRandom.randomRule.getLastBlock())
            {
                Debug.Log("GOOD!");
                _sManager.StopAll();
                character.CancelTalk();
                _goodFXSoundClip.Play();
                _canClick = false;

                foreach (ObjectSequence os in _toolsSequence)
                {
                    if (os != target)
                    {
                        os.gameObject.SetActive(false);
                    }
                }

                ParticleSystemCleaner tempGFX = Instantiate(_starsFX, target.transform.position, transform.rotation);
                tempGFX.ParticleSystemDone += EffectDone;
            }
            else
            {
                // A tool that is already grayed does nothing on a repeat click.
                if (_clickedTools.Contains(target))
                    return;

                _clickedTools.Add(target);

                SpriteRenderer[] renderers = target.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer sr in renderers)
                {
                    sr.material = _grayscaleMaterial;
                }

                Debug.Log("BAD!");
                _badFXSoundClip.Play();
            }
        }

        // Hover runs for every event type; after a correct click, or on a grayed tool, the tint no
        // longer changes.
        if (_canClick && !_clickedTools.Contains(target))
        {
            if (type == MouseEventType.ENTER || type == MouseEventType.OVER)
            {
                OnHover(target.transform, _hoverColor);
            }
            else if (type == MouseEventType.EXIT)
            {
                OnHover(target.transform, Color.white);
            }
        }
    }

    private void OnHover(Transform target, Color c)
    {
        // Needs a SpriteRenderer on the tool root itself, since only that renderer is tinted.
        target.GetComponent<SpriteRenderer>().color = c;
    }

    private void EffectDone(ParticleSystemEvent target)
    {
        if (_characterRandom.randomRule.hasNumbersLeft())
        {
            // Starts the fade whose VISIBLE event leads through FadeDone to the next DoAsk.
            _fsScreen.FadeInOut(.7f, .5f);
        }
        else
        {
            Debug.Log("END GAME!");
            die(1);
        }
    }
}
