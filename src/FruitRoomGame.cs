/*
 * Runs a fruit matching game in rounds. Each round spawns a fruit further to the right, fills
 * three crates with that fruit and two others, and plays the fruit's name. Clicking the matching
 * crate plays the plural name, flies a copy of the fruit onto the spawned one and, when a stars
 * effect ends, starts the next round. Once the fruit randomizer has nothing left, fireworks show
 * and the game ends. Wrong crates turn gray and lose their hover border for the rest of the round.
 */
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using UnityEngine;

public class FruitRoomGame : ZooMainGameScript
{
    public AudioClip[] _fruitAudioClips;
    public AudioClip[] _pluralFruitAudioClips;
    public AudioClip _badFXClip;
    private SoundClip _badFXSoundClip;

    public GameObject _relistenButton;

    public GameObject _fireworksHolder;

    public ParticleSystemCleaner _spawnEffect, _starsFX, _badEffect;

    public ObjectSequence _fruitPrefab;
    public ObjectSequence[] _crates;
    public Material _grayMaterial, _defaultMaterial;

    private Randomizer _fruitRandom;
    private const float _OFFSET = 3.1f;
    private ObjectSequence _currentFruit;

    /// <summary>
    /// Position of the previous fruit. Each spawn is placed 3.1 units to its right, so the first
    /// fruit appears at x -7.9 and the second at -4.8.
    /// </summary>
    private Vector3 _oldPosition = new Vector3(-11,2.79f, 0);

    private bool _canClick = true;
    /// <summary>
    /// Wrong crates clicked this round; they get no hover border, and clicking them again does
    /// nothing.
    /// </summary>
    private System.Collections.Generic.List<ObjectSequence> _clickedCrates;
    private SoundManager _sManager;
    private SoundClip _playingSoundClip, _pluralPlayingSoundClip;
    
	// Use this for initialization
	void Start ()
	{
	    // Resets the shared sound manager before any clips are registered.
	    SoundManager.reset();
	    _sManager = SoundManager.getInstance();

	    _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        // Fruit picks are drawn from the crate children, so crate child i and the two audio arrays
        // at index i must describe the same fruit.
        _fruitRandom = new Randomizer(_crates[0].children, false);

        foreach (ObjectSequence os in _crates)
        {
            os.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnCrateClick;
        }

        //Relisten Button
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        SpawnFruit();
	}

    private void PlaySound(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK)
        {
            // A click while the clip is still playing is ignored, so repeated clicks never restart
            // it.
            if (_sManager.IsPlaying(_playingSoundClip))
                return;

            _sManager.Play(_playingSoundClip);
        }
    }

    private void SpawnFruit()
    {
        Vector3 position = new Vector3(_oldPosition.x + _OFFSET, _oldPosition.y, 0);

        _currentFruit = Instantiate(_fruitPrefab, position, Quaternion.identity);
        // The code reads this pick back through getLastBlock as the round's answer.
        _currentFruit.setCurrentChildIndex(_fruitRandom.getRandom(false));

        // Fades in only to 75% opacity; it is set fully white when the right crate is hit.
        _currentFruit.CurrentChild.GetComponent<SpriteRenderer>().DOFade(.75f, 1).From(0);


        Instantiate(_spawnEffect, _currentFruit.transform.position, transform.rotation);

        _oldPosition = position;      

        // A separate randomizer over the same children, with the answer added as a block, supplies
        // the two other crate contents.
        Randomizer othersRandom = new Randomizer(_crates[0].children, false);
        othersRandom.randomRule.addBlock(_fruitRandom.randomRule.getLastBlock());


        int[] indexes = new[] { _fruitRandom.randomRule.getLastBlock(), othersRandom.getRandom(false), othersRandom.getRandom(false) };
        // Shuffles by sorting on random keys, so the answer lands in a random crate. The loop
        // below reads one index per crate, so there can be no more than these three crates.
        indexes = indexes.OrderBy(x => Random.value).ToArray();

        for (int i = 0; i < _crates.Length; i++)
        {
            ObjectSequence os = _crates[i];
            os.setCurrentChildIndex(indexes[i]);
            // Clears the gray material and border left on the crates from the previous round.
            os.CurrentChild.GetComponent<SpriteRenderer>().material = _defaultMaterial;
            os.CurrentChild.transform.Find("border").gameObject.SetActive(false);
        }

        _clickedCrates = new System.Collections.Generic.List<ObjectSequence>();
        _canClick = true;

        // Drops the previous round's voices before the new fruit's singular and plural clips are
        // added.
        _sManager.CleanUp();
        _playingSoundClip = _sManager.addSound(_fruitAudioClips[_fruitRandom.randomRule.getLastBlock()], "VOICE");
        _pluralPlayingSoundClip = _sManager.addSound(_pluralFruitAudioClips[_fruitRandom.randomRule.getLastBlock()], "VOICE");

        // Plays the fruit name at once, through the same path the relisten button uses.
        PlaySound(null, MouseEventType.CLICK);
    }

    private void OnCrateClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            if(target.CurrentChildIndex == _fruitRandom.randomRule.getLastBlock())
            {
                _pluralPlayingSoundClip.Play();
                // Blocks further clicks until SpawnFruit sets the flag again in the next round.
                _canClick = false;

                ParticleSystemCleaner tempFX = Instantiate(_starsFX, _currentFruit.transform.position, Quaternion.identity);
                tempFX.ParticleSystemDone += OnEffectDone;

                // A copy of the fruit starts at the crate, drawn one sorting step above, and flies
                // to the spawned fruit in 0.5 s. The original then becomes fully opaque, and the
                // copy is destroyed at 0.55 s, just after it arrives.
                ObjectSequence cloneFruit = Instantiate(_currentFruit, target.transform.position, transform.rotation);

                SpriteRenderer cloneRenderer = cloneFruit.CurrentChild.GetComponent<SpriteRenderer>();
                SpriteRenderer currentFruitRenderer = _currentFruit.CurrentChild.GetComponent<SpriteRenderer>();

                cloneRenderer.sortingOrder = cloneRenderer.sortingOrder + 1;
                cloneRenderer.color = Color.white;

                cloneFruit.transform.DOMove(_currentFruit.transform.position, .5f).SetEase(Ease.InQuad).OnComplete(()=>currentFruitRenderer.color = Color.white);

                Destroy(cloneFruit.gameObject, .55f);
            }
            else
            {
                // A crate that is already grayed plays no second bad sound.
                if (_clickedCrates.Contains(target))
                    return;

                _badFXSoundClip.Play();

                _clickedCrates.Add(target);
                target.CurrentChild.GetComponent<SpriteRenderer>().material = _grayMaterial;
            }
        }

        // Hover runs for every event type; after a correct click _canClick is false, so the
        // borders stop changing until the next round.
        if (_canClick && !_clickedCrates.Contains(target))
        {
            if (type == MouseEventType.OVER || type == MouseEventType.ENTER)
            {
                target.CurrentChild.transform.Find("border").gameObject.SetActive(true);
            }
            else if (type == MouseEventType.EXIT)
            {
                target.CurrentChild.transform.Find("border").gameObject.SetActive(false);
            }
        }
    }

    private void OnEffectDone(ParticleSystemEvent target)
    {
        // Starts another round while the fruit randomizer has picks left; otherwise it shows
        // fireworks and calls die(1) after 2.5 seconds.
        if (_fruitRandom.randomRule.hasNumbersLeft())
        {
            SpawnFruit();
        }
        else
        {
            Debug.Log("END GAME GOOD!");
            _fireworksHolder.SetActive(true);

            // Invoke looks OnEnd up by name, so renaming that method would stop the game from
            // ending.
            this.Invoke("OnEnd", 2.5f);
        }
    }

    private void OnEnd()
    {
        die(1);
    }
}
