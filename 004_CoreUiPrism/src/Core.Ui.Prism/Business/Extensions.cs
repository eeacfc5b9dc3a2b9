/*
 * Extension helpers for reading JSON fields, formatting runtimes, dictionary lookups and turning
 * Prism dialog callbacks into awaitable tasks. The ShowDialogAsync overloads complete a
 * TaskCompletionSource from the dialog's close callback, faulting it when the result carries an
 * exception or when ShowDialog itself throws.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Prism.Services.Dialogs;
using System.Threading.Tasks;

namespace Core.Ui.Prism.Business
{
    public static class Extensions
    {
        public static string GetString(this JsonElement jsonElem, string propName)
        {
            // A missing property returns null; a present property whose value is not a string or
            // null makes GetString throw.
            if (!jsonElem.TryGetProperty(propName, out var elem))
            {
                return null;
            }

            return elem.GetString();
        }
        
        public static string GetImagePath(this JsonElement jsonElem, string propName, string size)
        {
            string path = jsonElem.TryGetProperty(propName, out var elem) ? elem.GetString() : null;

            // Absolute URLs pass through unchanged; anything else, including a null path, is
            // treated as relative and prefixed with the base and size, so size w500 and path
            // /a.jpg give the base followed by w500/a.jpg.
            if (Uri.IsWellFormedUriString(path, UriKind.Absolute))
            {
                return path;
            }

            return "https://assets.media-host.example/img/t/" + $"{size}{path}";
        }
        
        public static string ToHumanRuntime(this int runtimeSeconds)
        {
            // Zero yields null; 45 gives "45 seconds", 150 gives "2m", and 3725 gives "1h 2m"
            // (3725/3600 = 1, remainder 125/60 = 2).
            if (runtimeSeconds == 0) return null;
            if (runtimeSeconds < (60)) return string.Format($"{runtimeSeconds} seconds");
            if (runtimeSeconds < (60 * 60)) return string.Format($"{(runtimeSeconds / 60)}m");
            return string.Format($"{(runtimeSeconds / (60 * 60))}h {((runtimeSeconds % (60 * 60)) / 60)}m");
        }
        
        public static string GetValue(this IDictionary<string, string> dic, string key, string valueIfNotFound = null)
        {
            // A null dictionary is handled like a missing key.
            if (dic != null && dic.ContainsKey(key))
            {
                return dic[key];
            }
                
            return valueIfNotFound;
        }

        public static void ShowProgress(this IDialogService svc, string msg = null)
        {
            svc.ShowDialog("Processing",
                new DialogParameters() { { "message", msg ?? "Processing.." } });
        }

        public static Task<IDialogResult> ShowDialogAsync(this IDialogService dialogService, string name, IDialogParameters parameters)
        {
            var tcs = new TaskCompletionSource<IDialogResult>();
            try
            {
                dialogService.ShowDialog(name, parameters, result =>
                {
                    if (result.Exception != null)
                    {
                        // Returning here keeps SetResult from running on an already faulted task.
                        tcs.SetException(result.Exception);
                        return;
                    }

                    tcs.SetResult(result);
                });
            }
            catch (Exception e)
            {
                tcs.SetException(e);
            }

            return tcs.Task;
        }

        public static Task<T> ShowDialogAsync<T>(this IDialogService dialogService, string name)
        {
            var tcs = new TaskCompletionSource<T>();
            try
            {
                dialogService.ShowDialog(name, result =>
                {
                    if (result.Exception != null)
                    {
                        tcs.SetException(result.Exception);
                        return;
                    }

                    // The value is read from the parameter keyed by the type's short name, so for
                    // T of string the key is "String".
                    tcs.SetResult(result.Parameters.GetValue<T>(typeof(T).Name));
                });
            }
            catch (Exception e)
            {
                tcs.SetException(e);
            }

            return tcs.Task;
        }
    }
}
