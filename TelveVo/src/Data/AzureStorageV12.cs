using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace TelveVo.Data
{
    /// <summary>
    /// Wraps one blob container; every path given to its methods is taken relative to that
    /// container.
    /// </summary>
    public class AzureStorageV12
    {
        /// <summary>
        /// BlobContainerClient é responsavel por operações no container do Azure Blob Storage
        /// </summary>
        BlobContainerClient containerClient;
        private readonly string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["AzureStorage"].ConnectionString;
        /// <summary>
        /// Construtor com o parametro Container Name
        /// </summary>
        /// <remarks> exemplo documentos</remarks>
        public AzureStorageV12(string container)
        {

            // Creating the service client only builds the client and does not contact the service,
            // so a wrong container name surfaces on the first listing or upload.
            BlobServiceClient blobServiceClient = new BlobServiceClient(connectionString);
            // Get a reference to the container with the given name in Blob storage
            containerClient = blobServiceClient.GetBlobContainerClient(container);

        }
        /// <summary>
        /// Retorna o objeto BlobClient com a referencia do Blob Name e utilizado tambem para fazer o upload do blob
        /// </summary>
        /// <param name="storagePath">Diretorio de armazenamento do blob</param>
        /// <param name="fileName">Nome do arquivo para gravação</param>
        /// <returns>Client com referencia do Blob Name</returns>
        public BlobClient GetBlobClient(string storagePath, string fileName)
        {
            // Path.Combine uses backslashes on Windows, but blob names use "/" as the folder
            // delimiter; "exames\2020" with "a.jpg" becomes "exames/2020/a.jpg".
            string blobName = Path.Combine(storagePath, fileName).Replace(@"\", "/");
            return containerClient.GetBlobClient(blobName);
        }
        /// <summary>
        /// Lists every blob under the prefix, descending through each virtual folder; only blobs
        /// are returned, never folder prefixes.
        /// </summary>
        public async Task<List<BlobItem>> ListBlobsHierarchicalAsync(string path)
        {
            // The prefix must use "/" to match blob names; a path without a trailing "/" also
            // matches sibling names that start with the same text.
            var prefixo = path.Replace(@"\", "/");
            var lista = new List<BlobItem>();
            // Call the listing operation and return pages of the default size.
            var resultSegment =
                containerClient.GetBlobsByHierarchy(prefix: prefixo, delimiter: "/")
                .AsPages(default, default);

            // Enumerate the blobs returned for each page.
            foreach (Azure.Page<BlobHierarchyItem> blobPage in resultSegment)
            {
                // With the "/" delimiter, a page holds both blobs and folder prefixes that stand
                // for deeper levels.
                foreach (BlobHierarchyItem blobhierarchyItem in blobPage.Values)
                {
                    // Recursing on each prefix walks one folder level per call, so call depth
                    // grows with folder depth.
                    if (blobhierarchyItem.IsPrefix)
                    {
                        // Call recursively with the prefix to traverse the virtual directory.
                        lista.AddRange(await ListBlobsHierarchicalAsync(blobhierarchyItem.Prefix));
                    }
                    else
                    {
                        // Write out the name of the blob.
                        lista.Add(blobhierarchyItem.Blob);
                        Console.WriteLine("Blob name: {0}", blobhierarchyItem.Blob.Name);
                    }
                }

                Console.WriteLine();
            }
            return lista;
        }


    }
}
