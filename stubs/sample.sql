-- Sample data for the stand-in data source: the start command loads it with sqlite3 into the
-- data folder as Sample.db (SQL Server and OleDB) and System.db (the Pervasive accessor).
create table Customers (Id integer primary key, Name varchar(40) not null, Joined date, Active boolean, Balance double);
create table Orders (Id integer primary key, CustomerId integer, Placed date, Shipped boolean, Total double, Note varchar(80));
insert into Customers values (1, 'Ada Lovelace', '2024-01-15', 1, 120.5);
insert into Customers values (2, 'Alan Turing', '2024-03-02', 0, 0);
insert into Customers values (3, 'Grace Hopper', '2025-07-20', 1, 310.25);
insert into Orders values (1, 1, '2025-02-01', 1, 99.9, 'First order');
insert into Orders values (2, 3, '2025-08-11', 0, 42, 'Awaiting stock');
