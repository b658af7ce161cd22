// Stand-in for the DG.Tweening (DOTween) library: three scripts import the namespace and call
// nothing from it, so it only has to exist.
namespace DG.Tweening { }
