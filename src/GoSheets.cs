/*
 * Downloads a tab-separated sheet and passes the text of one cell to a callback, keeping only the
 * last URL's text as a cache. GetCell starts a coroutine. The callback always runs in a later
 * frame, even on a cache hit, and it receives the url, column and row back, so one handler can
 * serve many requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GoSheets : MonoBehaviour
{
    
    /// <summary>
    /// cachedURL is set only after a download completes, so requests for the same URL started
    /// before then each download the sheet again.
    /// </summary>
    private string cachedURL;
    private string cachedSheet;
    
    public void GetCell(string url, int column, int row, Action<string, int, int, string> method)
    {
        StartCoroutine(GetSheet(url, column, row, method));
    }

    /// <summary>
    /// Makes the next request download even when it uses the same URL.
    /// </summary>
    public void ClearCache()
    {
        cachedURL = string.Empty;
        cachedSheet = string.Empty;
    }
    
    public IEnumerator GetSheet(string url, int column, int row, Action<string, int, int, string> method)
    {
        if(cachedURL != url)
        {                
            WWW www = new WWW(url);
            yield return www;

            cachedURL = url;
            cachedSheet = www.text;
        }
        else
        {
            yield return null;
        }
 
        // An empty download, or any cell outside its row's width or the row count, reports
        // string.Empty instead of throwing.
        if(cachedSheet != string.Empty)
        {
            string data = cachedSheet;            
            // Rows are split on '\n' only and cells on '\t'. A trailing newline yields a last row
            // holding one empty cell.
            string[] rows = data.Split('\n');
            List<string[]> columns = new List<string[]>();

            if(rows.Length > 0)
            {                
                foreach (string rowData in rows)
                {                    
                    string[] rowSplit = rowData.Split('\t');
                    columns.Add(rowSplit);
                }
                
                if(columns.Count > 0)
                {
                    // retrieve cell data
                    if(columns.Count >= row && columns[row-1].Length >= column)
                    {                                            
                        // Row and column count from 1: row 1, column 3 reads the third tab field
                        // of the first line.
                        method(url, column, row, columns[row-1][column-1]);
                    }else{
                        method(url, column, row, string.Empty);
                    }
                }else{
                    method(url, column, row, string.Empty);
                }
            }else{
                method(url, column, row, string.Empty);
            }
        }else{
            method(url, column, row, string.Empty);
        }
    }     
}
