using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void first_log_on_shows_and_saves_the_starting_plays()
    {
        Play.fresh();
        Play.load(Scenes.LOADING, 3f);
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
        string plays = Play.text("MainMenu/current_grabs_text_mesh_arcade");
        Assert.Equal(Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE].ToString(), plays);
        Assert.NotEqual("0", plays);
        Engine.quit();
        Play.restart();
        Assert.Equal(plays, Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE].ToString());
        Play.no_errors();
    }
}
