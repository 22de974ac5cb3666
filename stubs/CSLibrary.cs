// Stand-in for CSLibrary, an outside utility library that no registry serves. SDTListWave only
// names the namespace in a using directive and calls nothing from it, so the namespace is empty.
namespace CSLibrary
{
}
