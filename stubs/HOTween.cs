// Stand-in for the tween library: the scripts only name its namespace.
namespace Holoville.HOTween { }
