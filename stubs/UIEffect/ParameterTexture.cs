// Stand-in for the UI effect plug-in's parameter texture (Coffee.UIExtensions.ParameterTexture),
// the shared texture in which the plug-in's effects keep their shader parameters. The part of the
// plug-in under src/Coffee/ names it only as a property type; nothing is drawn here.
namespace Coffee.UIExtensions
{
    public class ParameterTexture { }
}
