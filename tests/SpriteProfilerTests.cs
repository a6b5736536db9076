/*
 * Drives the sprite creator and stats overlay through Play.Build and Play.Frame, setting the
 * stub's static Input and Application fields and checking the scene, GUI.lastLabel and
 * SpriteCreatorMany.GetSpriteCount. Build clears the scene but not that counter, so tests read it
 * first as a baseline.
 */
using System;
using UnityEngine;
using Xunit;

public class SpriteProfilerTests
{
    /// <summary>
    /// Play.Frame clears leftButtonDown afterwards, so each call is one click.
    /// </summary>
    static void Click(GameObject host, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.leftButtonDown = true;
        Play.Frame(host, 0.02f);
    }

    static GameObject[] Sprites() => GameObject.FindGameObjectsWithTag("Respawn");

    [Fact]
    public void AwakeFitsCameraAndMakesSpritesFromTexturesInTurn()
    {
        var host = Play.Build(false);
        // 540 is half the stub's 1080-pixel screen height.
        Assert.Equal(540, Camera.main.orthographicSize);
        int first = SpriteCreatorMany.GetSpriteCount;
        Click(host, 1800, 900);
        Click(host, 1800, 900);
        var sprites = Sprites();
        // Two upper-right clicks give 20 sprites, and sprite k uses texture (first + k) % 16, so
        // with first = 5 sprite 11 uses texture 0.
        for (int k = 0; k < 20; k++)
            Assert.Same(host.GetComponent<SpriteCreatorMany>().textures[(first + k) % 16], sprites[k].GetComponent<SpriteRenderer>().sprite.texture);
    }

    [Fact]
    public void UpperClickAddsOneOnTheLeftAndTenOnTheRight()
    {
        var host = Play.Build(false);
        int count = SpriteCreatorMany.GetSpriteCount;
        Click(host, 960, 540);
        Assert.Single(Sprites());
        // y 1079 is the top row, and x 961 is just right of 960, which the previous click counted
        // as left.
        Click(host, 961, 1079);
        Assert.Equal(11, Sprites().Length);
        Assert.Equal(count + 11, SpriteCreatorMany.GetSpriteCount);
        Assert.All(Sprites(), s => Assert.InRange(s.transform.position.y, -540, 539));
    }

    [Fact]
    public void LowerClickClearsAndDoublesTheBatch()
    {
        var host = Play.Build(false);
        Click(host, 100, 900);
        // y 539 is in the lower half, since 540 counted as upper, and this click replaces the
        // single sprite with 10.
        Click(host, 100, 539);
        Assert.Equal(10, Sprites().Length);
        Click(host, 1800, 0);
        Assert.Equal(20, Sprites().Length);
        Assert.Equal(20, SpriteCreatorMany.GetSpriteCount);
    }

    [Fact]
    public void PrefabsAreClonedAndClearedToo()
    {
        var host = Play.Build(true);
        int first = SpriteCreatorMany.GetSpriteCount;
        Click(host, 100, 900);
        // The stub names a clone after its source plus "(Clone)".
        Assert.Equal($"Sprite Prefab {first % 16}(Clone)", Assert.Single(Sprites()).name);
        Click(host, 100, 100);
        Assert.All(Sprites(), s => Assert.EndsWith("(Clone)", s.name));
        Assert.Equal(10, Sprites().Length);
    }

    [Fact]
    public void EscapeQuitsOnAndroidOnly()
    {
        var host = Play.Build(false);
        Application.isQuitting = false;
        Input.escapeHeld = true;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Play.Frame(host, 0.02f);
        Assert.False(Application.isQuitting);
        Application.platform = RuntimePlatform.Android;
        Play.Frame(host, 0.02f);
        Assert.True(Application.isQuitting);
        Input.escapeHeld = false;
    }

    [Fact]
    public void OverlayShowsFpsAndSpriteCountOnceASecondOrAtOnceInTheEditor()
    {
        var host = Play.Build(false);
        Application.isPlaying = true;
        Play.Frame(host, 0.5f);
        Assert.Equal("", GUI.lastLabel);
        // Two 0.5 s frames fill one second, giving 2.000 FPS, and after only the first frame the
        // label is still empty.
        Play.Frame(host, 0.5f);
        string count = $"{Environment.NewLine}Number of Sprite {SpriteCreatorMany.GetSpriteCount}{Environment.NewLine}";
        Assert.Equal("2.000 FPS" + count, GUI.lastLabel);
        host = Play.Build(false);
        host.GetComponent<ProfileStatsMany>().m_IsShowEditor = true;
        Application.isPlaying = false;
        Play.Frame(host, 0.25f);
        // Restored before the assert, so a failure cannot leave isPlaying false for later tests.
        Application.isPlaying = true;
        Assert.Equal("4.000 FPS" + count, GUI.lastLabel);
    }
}
