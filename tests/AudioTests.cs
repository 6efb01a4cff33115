/*
 * Plays level 1 as character 2 and checks the AudioManager's sources by index: which music plays,
 * which effect players take the pickups, and how the children's sources count character sounds.
 */
using UnityEngine;
using Xunit;

// Music per scene, effects rotating over their players, character sounds.
public class AudioTests : Play
{
    [Fact]
    public void EachSceneHasItsMusicEffectsRotateAndCharactersHaveTheirOwnSounds()
    {
        PlayLevel("level1", ("SelectedCharacter", 2));
        AudioManager audio = Get<AudioManager>("AudioManager");
        AudioSource[] sources = audio.GetComponents<AudioSource>();
        Assert.True(sources[1].isPlaying);
        Assert.False(sources[2].isPlaying);

        host.Trigger("inmate", "Coin(Clone)");
        host.Trigger("inmate", "BasicLolly0");
        // The two pickups land on different players, 5 then 6, which shows effects rotate over
        // their sources instead of reusing one.
        Assert.Equal("CoinGet", sources[5].LastPlayed.name);
        Assert.Equal("IceLollyGet", sources[6].LastPlayed.name);

        host.Touch(1000, 300);
        // The touch plays once on the third source of the first child, and the enemy hit plays
        // once on the third source of the second child.
        Assert.Equal(1, audio.transform.GetChild(0).GetComponents<AudioSource>()[2].PlayCount);
        host.Hit("inmate", "Enemy");
        Assert.Equal(1, audio.transform.GetChild(1).GetComponents<AudioSource>()[2].PlayCount);
        // After the hit, source 3 plays and the music on source 1 has stopped.
        Assert.True(sources[3].isPlaying);
        Assert.False(sources[1].isPlaying);
        NoErrors();
    }
}
