namespace Gong.Models
{
    public static partial class Graphics
    {
        /// <summary>
        /// Reads a material row's shader columns, laid out as one version of the parts material
        /// table gives them, into the material's fixed slots (8 textures, 8 colors, 18 values).
        /// </summary>
        public interface IShaderConvert
        {
            int shaderTextureCount { get; }
            int shaderColorCount { get; }
            int shaderValueCount { get; }
            void ConvertShaderTexture(string[] src, string[] dst, string fill);
            void ConvertShaderColor(int[] src, int[] dst, int fill);
            void ConvertShaderValue(float[] src, float[] dst, float fill);
        }

        /// <summary>The converter of a table version; null for a version this build does not know.</summary>
        public static IShaderConvert GetShaderConvert(int format)
        {
            return 1 == format ? new ShaderConvertV1() : null;
        }

        /// <summary>Version 1 lists the columns slot by slot.</summary>
        class ShaderConvertV1 : IShaderConvert
        {
            public int shaderTextureCount { get { return 8; } }
            public int shaderColorCount { get { return 8; } }
            public int shaderValueCount { get { return 18; } }
            public void ConvertShaderTexture(string[] src, string[] dst, string fill) { Copy(src, dst, fill); }
            public void ConvertShaderColor(int[] src, int[] dst, int fill) { Copy(src, dst, fill); }
            public void ConvertShaderValue(float[] src, float[] dst, float fill) { Copy(src, dst, fill); }

            static void Copy<T>(T[] src, T[] dst, T fill)
            {
                for (int i = 0; i < dst.Length; ++i)
                    dst[i] = i < src.Length ? src[i] : fill;
            }
        }
    }
}
