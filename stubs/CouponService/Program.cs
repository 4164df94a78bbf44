// Stand-in for the app's online service: listens on the URL the app's ConstantValues names, or on
// the URL given as the first argument, and prints each request it serves.
using System;
using CouponService;

new CouponServer().Create(args.Length > 0 ? args[0] : CouponServer.DefaultUrl, Console.WriteLine).Run();
