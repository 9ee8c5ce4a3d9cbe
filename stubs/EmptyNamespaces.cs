// Stand-in for namespaces the scripts import but use nothing from (a namespace exists only with a type in it).
namespace I2.Loc { class _ { } } namespace FyberPlugin { class _ { } } namespace DS { class _ { } } namespace EETween { class _ { } } namespace eeGames.Utils { class _ { } }
