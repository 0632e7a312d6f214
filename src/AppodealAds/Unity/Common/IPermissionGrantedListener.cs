/*
 * Callback interface that receives integer results for storage and location permission requests.
 */
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);
        void accessCoarseLocationResponse(int result);
    }
}
