// The start: the host's part. It builds the scenes and plays a short session as a player would:
// the menu, the shop, then a run with taps until it ends. Lines starting "==" are what the player sees.
using System;
using System.Linq;
using UnityEngine;

Application.identifier = "com.example.jump";
Screen.height = 1920;

var menu = Scenes.Menu();
Host.Run(1.5f);
Show($"menu: best score {menu.teksscore.text}, fruit {Data.Fruits_save}, open panels: {Open(menu.Guinya)}");
menu.btn_show_ui(1);
Host.Frame();
var shop = menu.Guinya[1].GetComponent<Char_Shop_System>();
var browse = menu.Guinya[1].GetComponent<Shop_System>();
browse.btn_next();
Show($"shop: {shop.Text_Char_Name.text}, {shop.Text_Fruits.text}, price {shop.Text_Char_Price.text}, picture {shop.Char_UI.GetComponent<UnityEngine.UI.Image>().sprite.name}");
browse.btn_buy();
Show($"shop after buy: {shop.Text_Fruits.text}, {shop.Text_Char_Price.text}, selected character {Data.Char_Id}");

Host.Clear();
var game = Scenes.Game();
for (int frame = 0; frame < 3000 && !game.GUI_GameFinish.active; frame++)
{
    if (frame % 20 == 0) Host.Tap(540, 400);
    Host.Frame();
}
Host.Run(2);
Show($"run over: score {game.UI_Score.text}, fruit {game.UI_Fruits.text}, best {game.UI_GameFinish_Highscores.text}, open panels: {Open(game.GUI_GameFinish, game.GUI_Best, game.GUI_Paused)}");

static void Show(string line) => Console.WriteLine("== " + line);
static string Open(params GameObject[] panels) => string.Join(", ", panels.Where(p => p.active).Select(p => p.name));
