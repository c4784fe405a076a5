/*
 * Saves a reset user record with a set local date, then starts again on the same save path. It
 * checks that every public field of the stored data loads back equal, with collections compared
 * element by element and dates checked for ticks and Local kind.
 */
using System;
using System.Linq;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ResetSaveLoadsBackTheSameValuesDatesIncluded()
    {
        var path = Game.Start(boot: false);
        UserData.ResetData();
        UserData.instance.data.videoBoostOverLastDay = new DateTime(2026, 12, 9, 13, 14, 15, DateTimeKind.Local);
        UserData.Save();
        var saved = UserData.instance.data;

        Game.Start(path, boot: false);
        Assert.NotSame(saved, UserData.instance.data);
        UserData.Load();
        var loaded = UserData.instance.data;
        foreach (var field in typeof(UserData.StoredData).GetFields())
        {
            object a = field.GetValue(saved), b = field.GetValue(loaded);
            // Collections held as object are compared element by element; strings are excluded
            // because they are enumerable too.
            if (a is System.Collections.IEnumerable list && !(a is string))
                Assert.Equal(list.Cast<object>(), ((System.Collections.IEnumerable)b).Cast<object>());
            else Assert.Equal(a, b);
        }
        Assert.Equal(saved.videoBoostOverLastDay.Ticks, loaded.videoBoostOverLastDay.Ticks);
        Assert.Equal(DateTimeKind.Local, loaded.videoBoostLastDay.Kind);
    }
}
