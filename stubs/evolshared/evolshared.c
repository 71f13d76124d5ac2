/* Stand-in de evolshared.dll (biblioteca nativa do fornecedor, só para Windows), chamada por
 * FuncoesGraficas.AplicarSharpen: [DllImport("evolshared.dll")] string aplicarSharpen(string input,
 * string output, double radius, double amount). A Graficos passa a imagem (o arquivo inteiro) em base64
 * e output vazio; aqui a imagem é decodificada, recebe unsharp mask do MagickWand (raio como sigma,
 * amount como quantidade) e volta em base64 no mesmo formato. output não é usado. O Mono libera a
 * string devolvida com free(): ela vem de malloc (strdup). NULL se a imagem não puder ser lida.
 * O Mono acha a biblioteca pelo dllmap de GalteVan.dll.config (evolshared.dll -> libevolshared.so).
 *   gcc -shared -fPIC -o libevolshared.so evolshared.c $(pkg-config --cflags --libs MagickWand) */
#include <stdlib.h>
#include <string.h>
#include <wand/MagickWand.h>

char *aplicarSharpen(const char *input, const char *output, double radius, double amount)
{
    size_t n = 0;
    char *saida = NULL;
    unsigned char *bytes = Base64Decode(input, &n);
    MagickWandGenesis();
    MagickWand *w = NewMagickWand();
    if (bytes != NULL && MagickReadImageBlob(w, bytes, n) && MagickUnsharpMaskImage(w, 0, radius, amount, 0))
    {
        unsigned char *imagem = MagickGetImageBlob(w, &n);
        char *b64 = Base64Encode(imagem, n, &n);
        saida = strdup(b64);
        RelinquishMagickMemory(b64);
        RelinquishMagickMemory(imagem);
    }
    RelinquishMagickMemory(bytes);
    DestroyMagickWand(w);
    return saida;
}
